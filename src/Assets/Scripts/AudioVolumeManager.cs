/*
 * Keeps the volume as an integer position from 0 to 1000 and maps it onto AudioListener.volume
 * along an exponential curve. The position can be stored in PlayerPrefs under itsPrefsKey; an
 * empty key disables storage. Awake loads and applies the stored or default position, and only
 * SavePrefs writes it back.
 */
using UnityEngine;

public class AudioVolumeManager : MonoBehaviour
{
    public string   itsPrefsKey;
    public int      itsDefaultPosition;

    int             itsCurrentPosition;


    void    Awake()
    {
        if(0 < itsPrefsKey.Length)
        {
            itsCurrentPosition = Mathf.Clamp(PlayerPrefs.GetInt(itsPrefsKey, itsDefaultPosition), 0, 1000);
        }
        else
        {
            itsCurrentPosition = Mathf.Clamp(itsDefaultPosition, 0, 1000);
        }

        SetAudioVolume(itsCurrentPosition);
    }


    public void SetVolumePosition(int thePosition)
    {
        itsCurrentPosition = Mathf.Clamp(thePosition, 0, 1000);
        SetAudioVolume(itsCurrentPosition);
    }


    public int LinearToPosition(float theLinearPosition)
    {
        // Inverse of the curve and not clamped: linear 1 gives 1000, and linear 0 gives 0.
        return Mathf.RoundToInt(Mathf.Log(theLinearPosition * 100.0f + 1, 101.0f) * 1000);
    }


    public int RefVolumePosition()
    {
        return itsCurrentPosition;
    }


    public void SavePrefs()
    {
        if(0 < itsPrefsKey.Length)
        {
            PlayerPrefs.SetInt(itsPrefsKey, itsCurrentPosition);
        }
    }


    void    SetAudioVolume(int thePosition)
    {
        // volume = (101^(p/1000) − 1) / 100, so p 0 gives 0, p 500 gives about 0.09 and p 1000
        // gives 1.
        AudioListener.volume = Mathf.Clamp01((Mathf.Pow(101.0f, thePosition * 0.001f) - 1) / 100.0f);
    }
}
