/*
 * Runs the settings screen: a shared container holding three sub-panels, for preferences, audio
 * volume and window size. Each sub-panel is backed by a controller on the same object. Awake gives
 * every sub-panel its frame, label, toggle or slider, and close-button sprites. OpenSetting and
 * CloseSetting take the same index from 0 to 2. Each switches one sub-panel and its controller on
 * or off together and shows or hides the container.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingManager : MonoBehaviour
{
    FieldColorManager   itsColorManager;
    AudioVolumeSetting  itsAudioSetting;
    ScreenSizeSelectorTg  itsScreenSizeSetting;

    GameObject  itsPanel;

    GameObject          itsPrefsPanel;
    GameObject          itsAudioPanel;
    GameObject          itsWinSizePanel;

    UiButtonSwitcher    itsPrefsCloseBtn;
    UiButtonSwitcher    itsAudioCloseBtn;
    UiButtonSwitcher    itsWinSizeCloseBtn;


    void    Awake()
    {
        Transform   aSettingPanel = transform.Find("SettingPanel");

        Transform   aPrefsPanel = aSettingPanel.Find("PrefsPanel");
        Transform   aAudioPanel = aSettingPanel.Find("AudioPanel");
        Transform   aWinSizePanel = aSettingPanel.Find("WinSizePanel");

        Transform   aPrefsCloseBtn = aPrefsPanel.Find("CloseButton");
        Transform   aAudioCloseBtn = aAudioPanel.Find("CloseButton");
        Transform   aWinSizeCloseBtn = aWinSizePanel.Find("CloseButton");

        Sprite[]    aToggleSprites = GameSpriteProvider.GetToggle();

        Sprite  aFrameSprite = GameSpriteProvider.GetUiFrame();

        Sprite  aPlaneSprite = GameSpriteProvider.GetPlane();

        // FieldColorManager, AudioVolumeSetting and ScreenSizeSelectorTg must be on this object,
        // because their operation flags are switched here.
        itsColorManager = GetComponent<FieldColorManager>();
        itsAudioSetting = GetComponent<AudioVolumeSetting>();
        itsScreenSizeSetting = GetComponent<ScreenSizeSelectorTg>();


        // SubPanelU and SubPanelD both use the plane sprite, while each settings sub-panel uses
        // the frame sprite.
        aSettingPanel.Find("SubPanelU").GetComponent<Image>().sprite = aPlaneSprite;
        aSettingPanel.Find("SubPanelD").GetComponent<Image>().sprite = aPlaneSprite;


// prefs
        itsPanel = aSettingPanel.gameObject;

        itsPrefsPanel = aPrefsPanel.gameObject;
        aPrefsPanel.GetComponent<Image>().sprite = aFrameSprite;
        aPrefsPanel.Find("PrefsLabel").GetComponent<Image>().sprite = GameSpriteProvider.GetPrefsLabel();

        // Toggle sprites are applied to the toggles under the prefs panel; the window-size panel
        // gets the same set further down.
        UiSpriteUtil.SetupTogglesT(aPrefsPanel, aToggleSprites);
        UiSpriteUtil.SetupButtonS(aPrefsCloseBtn, GameSpriteProvider.GetButtons(), 28);

        itsPrefsCloseBtn = aPrefsCloseBtn.GetComponent<UiButtonSwitcher>();


// audio
        itsAudioPanel = aAudioPanel.gameObject;
        aAudioPanel.GetComponent<Image>().sprite = aFrameSprite;
        aAudioPanel.Find("AudioLabel").GetComponent<Image>().sprite = GameSpriteProvider.GetAudioLabel();

        UiSpriteUtil.SetupSliderT(aAudioPanel.Find("AudioSlider"), GameSpriteProvider.GetSlider());
        UiSpriteUtil.SetupButtonS(aAudioCloseBtn, GameSpriteProvider.GetButtons(), 28);

        itsAudioCloseBtn = aAudioCloseBtn.GetComponent<UiButtonSwitcher>();


// win size
       itsWinSizePanel = aWinSizePanel.gameObject;
       aWinSizePanel.GetComponent<Image>().sprite = aFrameSprite;
       aWinSizePanel.Find("WinSizeLabel").GetComponent<Image>().sprite = GameSpriteProvider.GetWinSizeLabel();

       UiSpriteUtil.SetupTogglesT(aWinSizePanel, aToggleSprites);
       UiSpriteUtil.SetupButtonS(aWinSizeCloseBtn, GameSpriteProvider.GetButtons(), 28);

       itsWinSizeCloseBtn = aWinSizeCloseBtn.GetComponent<UiButtonSwitcher>();
    }


    public void OpenSetting(int theIndex)
    {
        // An index outside 0 to 2 matches no case, so only the container is shown.
        switch(theIndex)
        {
            // Switching the controller on lets its clicks or slider changes take effect; until
            // then, input on the panel is ignored.
            case 0:         // prefs
                itsPrefsPanel.SetActive(true);
                itsColorManager.SetOperationActive(true);

                break;

            case 1:         // audio
                itsAudioPanel.SetActive(true);
                itsAudioSetting.SetOperationAvail(true);

                break;

            case 2:         // win size
                itsWinSizePanel.SetActive(true);
                itsScreenSizeSetting.SetOperationAvail(true);

                break;
        }

        // The container is shown after the sub-panel, so it appears with only the chosen sub-panel
        // active.
        itsPanel.SetActive(true);
    }


    public void CloseSetting(int theIndex)
    {
        // Hides the container first. The index must match the one given to OpenSetting; otherwise
        // the opened sub-panel stays active and its controller keeps accepting input.
        itsPanel.SetActive(false);

        switch(theIndex)
        {
            case 0:
                itsPrefsPanel.SetActive(false);
                itsColorManager.SetOperationActive(false);

                break;

            case 1:
                itsAudioPanel.SetActive(false);
                itsAudioSetting.SetOperationAvail(false);

                break;

            case 2:
                itsWinSizePanel.SetActive(false);
                itsScreenSizeSetting.SetOperationAvail(false);

                break;
        }
    }
}
