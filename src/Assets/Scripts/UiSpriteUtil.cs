/*
 * Assigns sprites from an array to a button's states, to toggles and to a slider's parts.
 */
using UnityEngine;
using UnityEngine.UI;

public static class UiSpriteUtil
{
    public static void SetupButtonS(Transform theButton, Sprite[] theSprites, int theIndex)
    {
        SpriteState     aState = new SpriteState();

        theButton.GetComponent<Image>().sprite = theSprites[theIndex];

        // Four consecutive sprites from theIndex give the normal, highlighted, pressed and
        // disabled looks, so index 4 uses sprites 4 to 7.
        aState.highlightedSprite = theSprites[theIndex + 1];
        aState.pressedSprite = theSprites[theIndex + 2];
        aState.disabledSprite = theSprites[theIndex + 3];

        theButton.GetComponent<Button>().spriteState = aState;
    }


    public static void SetupTogglesT(Transform thePanel, Sprite[] theSprites)
    {
        // Inactive toggles are included, so hidden ones get the sprites too; sprite 0 is the
        // background and sprite 1 the checkmark.
        foreach(Toggle aToggle in thePanel.GetComponentsInChildren<Toggle>(true))
        {
            ((Image)aToggle.targetGraphic).sprite = theSprites[0];
            ((Image)aToggle.graphic).sprite = theSprites[1];
        }
    }


    public static void SetupSliderT(Transform theSlider, Sprite[] theSprites)
    {
        // The child paths are the names in Unity's default slider layout.
        theSlider.Find("Background").GetComponent<Image>().sprite = theSprites[0];
        theSlider.Find("Fill Area/Fill").GetComponent<Image>().sprite = theSprites[1];
        theSlider.Find("Handle Slide Area/Handle").GetComponent<Image>().sprite = theSprites[2];
    }
}
