/*
 * Picks the window size from a list and remembers the index in PlayerPrefs. Awake reads the saved
 * index and Start applies it in windowed mode; clicks take effect only after
 * SetOperationAvail(true), and each one resizes the window, updates the toggles and saves the
 * index.
 */
using UnityEngine;

public class ScreenSizeSelectorTg : MonoBehaviour
{
    public UiToggleSwitcher[]   itsToggles;
    public Vector2[]            itsScreenSizes;

    readonly string     itsPrefsKey = "UserPrefs_ScreenSize";

    int     itsCurrentSize;
    bool    isOperationAvail;


    void    Awake()
    {
        itsCurrentSize = PlayerPrefs.GetInt(itsPrefsKey, 0);
    }


    void    Start()
    {
        SetScreenSize();
        SetToggles();
    }


    void    SetScreenSize()
    {
        Screen.SetResolution((int)itsScreenSizes[itsCurrentSize].x, (int)itsScreenSizes[itsCurrentSize].y, false);
    }


    void    SetToggles()
    {
        for(int i = 0; i < itsToggles.Length; i ++)
        {
            // The chosen size's toggle shows on and can't be clicked again.
            itsToggles[i].SetInteractable(i != itsCurrentSize);
            itsToggles[i].SetIsOn(i == itsCurrentSize);
        }
    }


    public void ClickSizeToggle(int theIndex)
    {
        if(isOperationAvail)
        {
            itsCurrentSize = theIndex;
            SetScreenSize();
            SetToggles();

            PlayerPrefs.SetInt(itsPrefsKey, itsCurrentSize);
        }
    }


    public void SetOperationAvail(bool theValue)
    {
        isOperationAvail = theValue;
    }
}
