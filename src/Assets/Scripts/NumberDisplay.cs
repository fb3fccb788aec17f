/*
 * Shows a number as a row of digit images and can blink them. SetDigitSprites must come first:
 * sprites 0 to 9 are the digits and index 10 is what ResetValue shows. Blink hides and shows all
 * images in a coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NumberDisplay : MonoBehaviour
{
    public Image[]  itsDigitImages;

    readonly float  itsBlinkTime = 0.1f;

    Sprite[]        itsDigitSprites;


    public void SetDigitSprites(Sprite[] theDigitSprites)
    {
        itsDigitSprites = theDigitSprites;
        ResetValue();
    }


    public void SetValue(int theValue)
    {
        int     aValue = theValue;

        for(int i = itsDigitImages.Length - 1; 0 <= i; i --)
        {
            // Fills from the rightmost image leftward, dropping digits that don't fit: 1234 on
            // three images shows 234.
            itsDigitImages[i].sprite = itsDigitSprites[aValue % 10];
            aValue /= 10;
        }
    }


    public void ResetValue()
    {
        foreach(Image aImage in itsDigitImages)
        {
            aImage.sprite = itsDigitSprites[10];
        }
    }


    public void Blink(int theCount)
    {
        StartCoroutine("BlinkSequence", theCount);
    }


    IEnumerator BlinkSequence(int theCount)
    {
        for(int i = 0; i < theCount; i ++)
        {
            SetVisible(false);
            yield return new WaitForSeconds(itsBlinkTime);

            SetVisible(true);
            // Each blink takes 0.2 s and ends with the digits visible.
            yield return new WaitForSeconds(itsBlinkTime);
        }
    }


    void    SetVisible(bool theValue)
    {
        foreach(Image aImage in itsDigitImages)
        {
            aImage.enabled = theValue;
        }
    }
}
