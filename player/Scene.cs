// The game's scene, laid out in code as Unity's loader would lay out the scene file, which is not in the
// repository. The art is blank placeholder textures and the sounds are silent clips.
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds every game object and component in a fixed order on each call, and keeps the main panels
/// in static fields so that other code can reach them.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Load assigns these again on every call. ColorSet reads Setting and SubPanel reads
    /// SettingPanel, so each of those two must be assigned before the helper that uses it is
    /// called.
    /// </summary>
    public static GameObject Field, MainPanel, HelpPanel, RecordPanel, SettingPanel, Fader, Setting;

    // Starts the scene anew on the data folder that UNITY_DATA_PATH names.
    public static void Load()
    {
        // Runs first so that the earlier scene's components, coroutines, sounds and clock are
        // dropped before any new object is made. It also picks the data folder that saved records
        // and settings are read from.
        Host.Reset();

        Make("SpriteProvider", null).AddComponent<GameSpriteProvider>().itsBaseTexture = new Texture2D(512, 512);

        Fader = Make("Fader", null);
        Fader.AddComponent<Image>().color = Color.black;
        Fader.AddComponent<FaderSpriteSetup>();
        Fader.AddComponent<GlobalFader>();

        // The EventSystem starts disabled, and Host.Click and Host.Slide refuse every click while
        // no EventSystem is enabled. MouseClickDispatcher gets this reference below. The tests
        // expect the buttons to become clickable only after the opening fade.
        EventSystem aEventSystem = Make("EventSystem", null).AddComponent<EventSystem>();
        aEventSystem.enabled = false;

        GameObject aAudio = Make("Audio", null);
        aAudio.AddComponent<AudioSource>();
        // AudioClipPlayer shares this object with the AudioSource added just above.
        AudioClipPlayer aClips = aAudio.AddComponent<AudioClipPlayer>();
        aClips.itsMoveClip = Clip("move");
        aClips.itsMoveVolume = 0.5f;
        aClips.itsGoalClip = Clip("goal");
        aClips.itsGoalVolume = 1.0f;

        GameObject aMaster = Make("GameMaster", null);
        GameMasterController aController = aMaster.AddComponent<GameMasterController>();
        GameRecordManager aRecords = aMaster.AddComponent<GameRecordManager>();
        aMaster.AddComponent<UserDataManager>();
        aMaster.AddComponent<MouseClickDispatcher>().itsEventSystem = aEventSystem;

        Field = Make("GameField", null);
        GameFieldController aFieldController = Field.AddComponent<GameFieldController>();
        GameTimer aTimer = Field.AddComponent<GameTimer>();
        // Local position 0,19 is the top-left cell, where the tests expect the mark at start. Its
        // z of -0.1 puts it in front of the cells at z 0.
        GameObject aMark = Make("GameMark", Field, 0, 19, -0.1f);
        aMark.AddComponent<SpriteRenderer>();
        aMark.AddComponent<GameMarkAction>();
        aMark.AddComponent<SelfRaycast2D>();
        aMark.AddComponent<ArrowKeyInput>();
        // Its collider is 0.9 wide, a little smaller than one cell.
        aMark.AddComponent<BoxCollider2D>().size = new Vector2(0.9f, 0.9f);
        Make("GameCell", Field).AddComponent<SpriteRenderer>();

        // Centred at 9.5,9.5 with a 20 by 20 collider, the sensor spans -0.5 to 19.5 on both axes,
        // which covers all cells 0 to 19 of the field.
        GameObject aSensor = Make("StartSensor", null, 9.5f, 9.5f, 0);
        StartSensorAction aStartSensor = aSensor.AddComponent<StartSensorAction>();
        aSensor.AddComponent<SelfRaycast2D>();
        aSensor.AddComponent<BoxCollider2D>().size = new Vector2(20, 20);

        MainPanel = Make("MainPanel", null);
        MainPanel.AddComponent<UiSpriteSetup>();
        NumberDisplay aTimerDisplay = Number("TimerDisplay", MainPanel, 0);
        // The controller keeps its buttons in non-public fields, so they are set through
        // reflection. A misspelt field name throws, because GetField returns null.
        Serialize(aController, "itsQuitButton", Button("QuitButton", MainPanel, aController.CommandQuit, false));
        Serialize(aController, "itsStartButton", Button("StartButton", MainPanel, aController.CommandStart, false));
        Make("GameTitle", MainPanel).AddComponent<Image>();
        Make("VersionText", MainPanel).AddComponent<Text>();

        GameObject aHelp = Make("Help", null);
        HelpManager aHelpManager = aHelp.AddComponent<HelpManager>();
        UiTabButton aTabs = aHelp.AddComponent<UiTabButton>();
        aHelpManager.itsAlphaTexture = new Texture2D(1024, 1024);
        HelpPanel = Panel("HelpPanel", aHelp);
        Make("HelpFrame", HelpPanel).AddComponent<Image>();
        Make("HelpContent", HelpPanel).AddComponent<Image>();
        aTabs.itsTabs = new UiButtonSwitcher[4];
        for (int i = 0; i < 4; i++)
        {
            // The loop variable is copied so that each tab's lambda keeps its own page number, 0
            // to 3. Without the copy, every tab would see the loop's final value.
            int aPage = i;
            Make("PageLabel" + (i + 1), HelpPanel).AddComponent<Image>();
            aTabs.itsTabs[i] = Button("PageButton" + (i + 1), HelpPanel, () => aTabs.ClickTab(aPage), true);
        }
        aHelpManager.itsCloseButton = Button("CloseButton", HelpPanel, aHelpManager.CloseHelp, false);
        Serialize(aController, "itsHelpButton", Button("HelpButton", MainPanel, aHelpManager.OpenHelp, false));

        GameObject aRecord = Make("Record", null);
        RecordDisplayManager aRecordDisplay = aRecord.AddComponent<RecordDisplayManager>();
        RecordPanel = Panel("RecordPanel", aRecord);
        // Makes eight record rows stacked one unit apart going down: y = 0, -1, …, -7.
        for (int i = 0; i < 8; i++)
        {
            Number("RecordDisplay" + (i + 1), RecordPanel, -i);
        }
        Button("CloseButton", RecordPanel, aRecordDisplay.CloseRecord, false);
        Make("RecordMark", RecordPanel, -2, 0, 0).AddComponent<Image>();
        Make("RecordFrame", RecordPanel).AddComponent<Image>();
        Make("RecordLabel", RecordPanel).AddComponent<Image>();
        Serialize(aController, "itsRecordButton", Button("RecordButton", MainPanel, () => aRecordDisplay.OpenRecord(false), false));

        Setting = Make("Setting", null);
        SettingManager aSettingManager = Setting.AddComponent<SettingManager>();
        FieldColorManager aColors = Setting.AddComponent<FieldColorManager>();
        // ColorSet adds each FieldColorSet to Setting, so Setting must already be assigned. The
        // last argument is the mark type. Forest's 1 is the "shape 1" that the colour test
        // expects.
        aColors.itsColorSets = new[]
        {
            ColorSet("Monochrome", new Color(0, 0, 0, 1), new Color(1, 1, 1, 1), 0),
            ColorSet("Forest", new Color(0.1f, 0.3f, 0.1f, 1), new Color(0.7f, 0.9f, 0.6f, 1), 1),
            ColorSet("Ocean", new Color(0.1f, 0.1f, 0.4f, 1), new Color(0.6f, 0.8f, 1.0f, 1), 2),
        };
        AudioVolumeManager aVolume = Setting.AddComponent<AudioVolumeManager>();
        aVolume.itsPrefsKey = "UserPrefs_AudioVolume";
        // The default position is on the slider's 0 to 1000 scale that is set further down.
        aVolume.itsDefaultPosition = 800;
        AudioVolumeSetting aVolumeSetting = Setting.AddComponent<AudioVolumeSetting>();
        // The looping "test" clip on Setting is the sound that the volume test hears while the
        // slider moves.
        AudioSource aLoop = Setting.AddComponent<AudioSource>();
        aLoop.clip = Clip("test");
        aLoop.loop = true;
        Setting.AddComponent<LoopAudio>();
        ScreenSizeSelectorTg aScreenSize = Setting.AddComponent<ScreenSizeSelectorTg>();
        aScreenSize.itsScreenSizes = new[] { new Vector2(640, 480), new Vector2(800, 600), new Vector2(1024, 768) };

        // SettingPanel must be assigned here, before the SubPanel calls below, because SubPanel
        // parents each sub-panel under it.
        SettingPanel = Panel("SettingPanel", Setting);
        Make("SubPanelU", SettingPanel).AddComponent<Image>();
        Make("SubPanelD", SettingPanel).AddComponent<Image>();

        // The CloseSetting indexes 0, 1 and 2 match the OpenSetting indexes that the main panel's
        // Prefs, Audio and WinSize buttons use.
        GameObject aPrefs = SubPanel("PrefsPanel", "PrefsLabel", () => aSettingManager.CloseSetting(0));
        // One toggle is made for each colour set, so a set added to the array gets its toggle with
        // no other change.
        aColors.itsToggles = new UiToggleSwitcher[aColors.itsColorSets.Length];
        for (int i = 0; i < aColors.itsToggles.Length; i++)
        {
            int aIndex = i;
            aColors.itsToggles[i] = Toggle("ColorToggle" + (i + 1), aPrefs, "", () => aColors.ClickColorToggle(aIndex));
        }

        GameObject aAudioPanel = SubPanel("AudioPanel", "AudioLabel", () => aSettingManager.CloseSetting(1));
        GameObject aSliderObject = Make("AudioSlider", aAudioPanel);
        aSliderObject.AddComponent<Image>();
        Slider aSlider = aSliderObject.AddComponent<Slider>();
        // minValue stays at the Slider default of 0. Every value change goes to ChangeAudioVolume
        // through the listener added next.
        aSlider.maxValue = 1000;
        aSlider.onValueChanged.AddListener(aVolumeSetting.ChangeAudioVolume);
        Make("Background", aSliderObject).AddComponent<Image>();
        Make("Fill", Make("Fill Area", aSliderObject)).AddComponent<Image>();
        Make("Handle", Make("Handle Slide Area", aSliderObject)).AddComponent<Image>();
        aVolumeSetting.itsAudioVolumeSlider = aSlider;
        aVolumeSetting.itsAudioVolumeDisplay = Make("AudioValue", aAudioPanel).AddComponent<Text>();

        GameObject aWinSize = SubPanel("WinSizePanel", "WinSizeLabel", () => aSettingManager.CloseSetting(2));
        aScreenSize.itsToggles = new UiToggleSwitcher[aScreenSize.itsScreenSizes.Length];
        for (int i = 0; i < aScreenSize.itsToggles.Length; i++)
        {
            int aIndex = i;
            Vector2 aSize = aScreenSize.itsScreenSizes[i];
            // A whole float prints with no decimals, so 800 and 600 give the label "800x600". That
            // is the text the window-size test reads.
            aScreenSize.itsToggles[i] = Toggle("SizeToggle" + (i + 1), aWinSize, aSize.x + "x" + aSize.y, () => aScreenSize.ClickSizeToggle(aIndex));
        }

        // The cross-references are wired only after every object they point to exists.
        Serialize(aController, "itsPrefsButton", Button("PrefsButton", MainPanel, () => aSettingManager.OpenSetting(0), false));
        Serialize(aController, "itsAudioButton", Button("AudioButton", MainPanel, () => aSettingManager.OpenSetting(1), false));
        Serialize(aController, "itsWinSizeButton", Button("WinSizeButton", MainPanel, () => aSettingManager.OpenSetting(2), false));
        Serialize(aController, "itsGameField", aFieldController);
        Serialize(aController, "itsStartSensor", aStartSensor);
        aRecords.itsRecordDisplay = aRecordDisplay;
        aFieldController.itsRecordDisplay = aRecordDisplay;
        aFieldController.itsColorManager = aColors;
        aTimer.itsRecordManager = aRecords;
        aTimer.itsNumberDisplay = aTimerDisplay;

        // Only active objects are awoken, in the order they were made. The panels hidden with
        // SetActive(false) are skipped by this pass.
        Host.Load();
    }

    static GameObject Make(string theName, GameObject theParent, float theX = 0, float theY = 0, float theZ = 0)
    {
        GameObject aObject = new GameObject(theName);

        // A null parent leaves the object at the scene root. The position is set after parenting,
        // so it is relative to the parent.
        aObject.transform.parent = theParent?.transform;
        aObject.transform.localPosition = new Vector3(theX, theY, theZ);
        return aObject;
    }

    // A hidden panel with an image and a collider in front of the field.
    static GameObject Panel(string theName, GameObject theParent)
    {
        // Sits at z -1, in front of the mark at -0.1. Its 20 by 20 collider, centred like the
        // start sensor's, covers the whole field while the panel is shown.
        GameObject aPanel = Make(theName, theParent, 9.5f, 9.5f, -1);

        aPanel.AddComponent<Image>();
        aPanel.AddComponent<BoxCollider2D>().size = new Vector2(20, 20);
        aPanel.SetActive(false);
        return aPanel;
    }

    static GameObject SubPanel(string theName, string theLabel, UnityEngine.Events.UnityAction theClose)
    {
        // Parents under the static SettingPanel, so it needs Load to have assigned that field
        // first.
        GameObject aPanel = Make(theName, SettingPanel);

        aPanel.AddComponent<Image>();
        Make(theLabel, aPanel).AddComponent<Image>();
        // Unlike the main-panel buttons, a sub-panel's close button starts interactable.
        Button("CloseButton", aPanel, theClose, true);
        aPanel.SetActive(false);
        return aPanel;
    }

    static UiButtonSwitcher Button(string theName, GameObject theParent, UnityEngine.Events.UnityAction theClick, bool theInteractable)
    {
        GameObject aObject = Make(theName, theParent);
        Button aButton = aObject.AddComponent<Button>();

        aButton.targetGraphic = aObject.AddComponent<Image>();
        aButton.interactable = theInteractable;
        aButton.onClick.AddListener(theClick);
        // The switcher shares the Button's object, so its GetComponent call finds this Button.
        return aObject.AddComponent<UiButtonSwitcher>();
    }

    // The scene calls the handler on every change of the toggle, as its persistent listener with the index does.
    static UiToggleSwitcher Toggle(string theName, GameObject theParent, string theLabel, UnityEngine.Events.UnityAction theClick)
    {
        GameObject aObject = Make(theName, theParent);
        Toggle aToggle = aObject.AddComponent<Toggle>();

        aToggle.targetGraphic = aObject.AddComponent<Image>();
        aToggle.graphic = Make("Checkmark", aObject).AddComponent<Image>();
        Make("Label", aObject).AddComponent<Text>().text = theLabel;
        // The toggle's new state is dropped. The handler runs on every change, off as well as on.
        aToggle.onValueChanged.AddListener(_ => theClick());
        return aObject.AddComponent<UiToggleSwitcher>();
    }

    // Three digits with the dot between the last two, one row under another.
    static NumberDisplay Number(string theName, GameObject theParent, float theY)
    {
        GameObject aObject = Make(theName, theParent, 0, theY, 0);
        NumberDisplay aDisplay = aObject.AddComponent<NumberDisplay>();

        aDisplay.itsDigitImages = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            // Only the three digit images are kept on the display. The dot image is made but not
            // stored.
            aDisplay.itsDigitImages[i] = Make("Digit" + (i + 1), aObject).AddComponent<Image>();
        }
        Make("Dot", aObject).AddComponent<Image>();
        return aDisplay;
    }

    static FieldColorSet ColorSet(string theName, Color theColor1, Color theColor2, int theMarkType)
    {
        FieldColorSet aSet = Setting.AddComponent<FieldColorSet>();

        aSet.itsName = theName;
        aSet.itsColor1 = theColor1;
        aSet.itsColor2 = theColor2;
        aSet.itsMarkType = theMarkType;
        return aSet;
    }

    /// <summary>
    /// 4410 mono samples at 44100 Hz make a clip 0.1 s long.
    /// </summary>
    static AudioClip Clip(string theName) => AudioClip.Create(theName, 4410, 1, 44100, false);

    static void Serialize(object theTarget, string theField, object theValue)
        => theTarget.GetType().GetField(theField, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(theTarget, theValue);
}
