/*
 * Fades one full-screen image's alpha over a given time and then runs a callback. Awake stores the
 * instance the static calls use, so they work only after it has awoken, and Start runs the static
 * callback that SetStartDelegate must have set. StartFade records the fade and shows the image;
 * Update advances alpha from elapsed over total time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GlobalFader : MonoBehaviour
{
    static GlobalFader  itsInstance;
    static Action       itsStartSignal;

    Image   itsImage;
    Color   itsColor;
    Action  itsSignal;

    float   itsFadeTime, itsElapsedTime;
    bool    isFadeIn;
    bool    isFading;


    void    Awake()
    {
        itsInstance = this;
        itsImage = GetComponent<Image>();
    }


    void    Start()
    {
        itsStartSignal();
    }


    void    Update()
    {
        if(isFading)
        {
            itsElapsedTime += Time.deltaTime;

            // A zero fade time ends the fade on the first frame in which time has passed, as the
            // ratio clamps to 1.
            float   aRate = Mathf.Clamp01(itsElapsedTime / itsFadeTime);

            itsColor.a = isFadeIn ? 1.0f - aRate : aRate;
            itsImage.color = itsColor;

            if(1.0f <= aRate)
            {
                // The callback is taken and the fade cleared before it runs, so the callback can
                // start a new fade without that fade being cancelled.
                Action  aSignal = itsSignal;

                isFading = false;
                itsImage.enabled = ! isFadeIn;

                if(aSignal != null)
                {
                    aSignal();
                }
            }
        }
    }


    public static void SetStartDelegate(Action theStartSignal)
    {
        itsStartSignal = theStartSignal;
    }


    public static void FadeIn(float theTime, Action theSignal = null)
    {
        itsInstance.StartFade(theTime, itsInstance.itsImage.color, true, theSignal);
    }


    public static void FadeOut(float theTime, Color theColor, Action theSignal)
    {
        itsInstance.StartFade(theTime, theColor, false, theSignal);
    }


    public static void FadeOut(float theTime, Action theSignal)
    {
        FadeOut(theTime, Color.black, theSignal);
    }


    void    StartFade(float theTime, Color theColor, bool theFadeIn, Action theSignal)
    {
        itsFadeTime = theTime;
        itsElapsedTime = 0.0f;
        itsColor = theColor;
        isFadeIn = theFadeIn;
        itsSignal = theSignal;
        isFading = true;

        itsImage.enabled = true;
    }
}
