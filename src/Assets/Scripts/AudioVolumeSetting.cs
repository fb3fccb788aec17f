/*
 * Connects a volume slider to AudioVolumeManager and LoopAudio on the same object. A slider change
 * only sets a target position. While a test sound plays, a coroutine moves the applied position
 * toward that target. When the mouse is released and the target is reached, the coroutine saves
 * the position and stops the sound. isAudioTestOn keeps a single test run going at a time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AudioVolumeSetting : MonoBehaviour
{
    public Slider   itsAudioVolumeSlider;
    public Text     itsAudioVolumeDisplay;

    public bool     isSelfAvail;

    AudioVolumeManager  itsAudioVolumeManager;
    LoopAudio           itsLoopAudio;

    float           itsTargetPosition, itsCurrentPosition;

    bool            isOperationAvail;
    bool            isAudioTestOn;


    void    Awake()
    {
        itsAudioVolumeManager = GetComponent<AudioVolumeManager>();
        itsLoopAudio = GetComponent<LoopAudio>();
    }


    void    Start()
    {
        // Runs in Start, so AudioVolumeManager.Awake has already loaded the stored position.
        itsTargetPosition = itsAudioVolumeManager.RefVolumePosition();
        itsCurrentPosition = itsTargetPosition;

        // Sets the slider without raising its change event, so the initial value does not start a
        // test sound.
        itsAudioVolumeSlider.SetValueWithoutNotify(itsCurrentPosition);

        if(itsAudioVolumeDisplay)
        {
            // Positions 0 to 1000 are shown as 0 to 100.
            itsAudioVolumeDisplay.text = (itsCurrentPosition / 10.0f).ToString("N0");
        }

        SetOperationAvail(isSelfAvail);
    }


    public void SetOperationAvail(bool theValue)
    {
        isOperationAvail = theValue;
        itsAudioVolumeSlider.interactable = theValue;
    }


    public void ChangeAudioVolume(float theValue)
    {
        // Ignored until SetOperationAvail(true), which also makes the slider interactable.
        if(isOperationAvail)
        {
            if(! isAudioTestOn)
            {
                itsLoopAudio.PlayAudio(0.25f);
                isAudioTestOn = true;

                StartCoroutine("AudioTestSequence");
            }

            itsTargetPosition = theValue;

            if(itsAudioVolumeDisplay)
            {
                itsAudioVolumeDisplay.text = Mathf.RoundToInt(theValue / 10.0f).ToString();
            }
        }
    }


    IEnumerator AudioTestSequence()
    {
        while(Input.GetMouseButton(0) || (itsTargetPosition != itsCurrentPosition))
        {
            if(itsTargetPosition != itsCurrentPosition)
            {
                if(itsTargetPosition < itsCurrentPosition)
                {
                    // Moves 4000 position units per second, so crossing the whole 0–1000 range
                    // takes a quarter second; the check below snaps to the target instead of
                    // overshooting it.
                    itsCurrentPosition -= 4000.0f * Time.deltaTime;

                    if(itsCurrentPosition < itsTargetPosition)
                    {
                        itsCurrentPosition = itsTargetPosition;
                    }
                }
                else
                {
                    itsCurrentPosition += 4000.0f * Time.deltaTime;

                    if(itsTargetPosition < itsCurrentPosition)
                    {
                        itsCurrentPosition = itsTargetPosition;
                    }
                }

                itsAudioVolumeManager.SetVolumePosition(Mathf.RoundToInt(itsCurrentPosition));
            }

            yield return null;
        }

        // Runs once the mouse is released and the target is reached, and waits 0.1 s before saving
        // and stopping the test sound.
        yield return new WaitForSeconds(0.1f);

        itsAudioVolumeManager.SavePrefs();
        isAudioTestOn = false;
        itsLoopAudio.StopAudio(0.5f);
    }
}
