/*
 * Plays the move and goal sounds from static methods, using the AudioSource of whichever instance
 * ran Awake last.
 */
using UnityEngine;


public class AudioClipPlayer : MonoBehaviour
{
    public AudioClip itsMoveClip;
    public float itsMoveVolume;
    public AudioClip itsGoalClip;
    public float itsGoalVolume;


    static AudioClipPlayer itsPlayerInstance;
    static AudioSource itsAudio;


    void Awake()
    {
        itsPlayerInstance            = this;
        itsAudio                     = GetComponent<AudioSource>();
    }


    public static void PlayMove()
    {
        // PlayOneShot lets sounds overlap during rapid moves; calling before any Awake throws
        // because the statics are still null.
        itsAudio.PlayOneShot(
            itsPlayerInstance.itsMoveClip,
            itsPlayerInstance.itsMoveVolume);
    }
    public static void PlayGoal()
    {
        itsAudio.PlayOneShot(
            itsPlayerInstance.itsGoalClip,
            itsPlayerInstance.itsGoalVolume);
    }
}
