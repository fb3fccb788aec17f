/*
 * Fades an AudioSource up from silence on play and down on stop, stopping the source once it
 * reaches zero; Update steps the volume by the fade speed, in volume per second, until it hits 0
 * or 1.
 */
using UnityEngine;

public class LoopAudio : MonoBehaviour
{
    AudioSource     itsAudioSource;

    float           itsFadeSpeed;


    void    Awake()
    {
        itsAudioSource = GetComponent<AudioSource>();
    }


    void    Update()
    {
        if(itsFadeSpeed != 0.0f)
        {
            itsAudioSource.volume = Mathf.Clamp01(itsAudioSource.volume + itsFadeSpeed * Time.deltaTime);

            if(itsAudioSource.volume == 1.0f)
            {
                itsFadeSpeed = 0.0f;
            }
            else if(itsAudioSource.volume == 0.0f)
            {
                itsFadeSpeed = 0.0f;
                itsAudioSource.Stop();
            }
        }
    }


    public void PlayAudio(float theFadeTime)
    {
        itsAudioSource.volume = 0.0f;
        itsAudioSource.Play();

        // A zero fade time gives an infinite speed, so the next Update clamps straight to full
        // volume.
        itsFadeSpeed = 1.0f / theFadeTime;
    }


    public void StopAudio(float theFadeTime)
    {
        itsFadeSpeed = -1.0f / theFadeTime;
    }
}
