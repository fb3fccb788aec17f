/*
 * Gives the main panel its sprites once, at load: timer digits and dot, seven buttons and the
 * title, and sets the version text from Application.version. The component then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiSpriteSetup : MonoBehaviour
{
    void    Awake()
    {
        Sprite[]    aDigitSprites = GameSpriteProvider.GetDigits();
        Sprite[]    aButtonSprites = GameSpriteProvider.GetButtons();

        Transform   aPanel = transform;

        Transform   aTimer = aPanel.Find("TimerDisplay");

/// main panel

        // timer
        aTimer.GetComponent<NumberDisplay>().SetDigitSprites(aDigitSprites);
        aTimer.Find("Dot").GetComponent<Image>().sprite = GameSpriteProvider.GetDot();

        // buttons
        UiSpriteUtil.SetupButtonS(aPanel.Find("QuitButton"), aButtonSprites, 0);
        // Each button's start index in the shared button sprite array goes up by 4; index 28 is
        // the close-button index used by the other panels.
        UiSpriteUtil.SetupButtonS(aPanel.Find("HelpButton"), aButtonSprites, 4);
        UiSpriteUtil.SetupButtonS(aPanel.Find("RecordButton"), aButtonSprites, 8);
        UiSpriteUtil.SetupButtonS(aPanel.Find("StartButton"), aButtonSprites, 12);
        UiSpriteUtil.SetupButtonS(aPanel.Find("PrefsButton"), aButtonSprites, 16);
        UiSpriteUtil.SetupButtonS(aPanel.Find("AudioButton"), aButtonSprites, 20);
        UiSpriteUtil.SetupButtonS(aPanel.Find("WinSizeButton"), aButtonSprites, 24);

        // title
        aPanel.Find("GameTitle").GetComponent<Image>().sprite = GameSpriteProvider.GetTitle();

        // version
        aPanel.Find("VersionText").GetComponent<Text>().text = Application.version;

        // Destroys only this component, not the GameObject or the panel it has set up.
        Destroy(this);
    }
}
