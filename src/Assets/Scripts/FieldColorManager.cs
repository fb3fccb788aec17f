/*
 * Lets the player choose one of itsColorSets through toggles, stores the choice in PlayerPrefs and
 * passes the chosen set to a callback. Awake reads the stored index. Setup saves the callback and
 * sends the current set at once. Clicks have no effect until SetOperationActive(true).
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FieldColorManager : MonoBehaviour
{
    public FieldColorSet[]  itsColorSets;
    public UiToggleSwitcher[]   itsToggles;

    readonly string     itsPrefsKey = "UserPrefs_ColorSet";

    int     itsColorSetCount;
    int     itsCurrentColor;
    bool    itsOperationFlag;

    Action<FieldColorSet>   itsUpdateSignal;


    void    Awake()
    {
        itsColorSetCount = itsColorSets.Length;
        itsCurrentColor = PlayerPrefs.GetInt(itsPrefsKey, 0);
    }


    void    Start()
    {
        for(int i = 0; i < itsColorSetCount; i ++)
        {
            // Toggle i is labelled with the name of color set i, so itsToggles needs at least as
            // many entries as itsColorSets.
            itsToggles[i].transform.Find("Label").GetComponent<Text>().text = itsColorSets[i].GetName();
        }

        SetToggles();
    }


    void    SetToggles()
    {
        UiToggleSwitcher    aToggle;

        for(int i = 0; i < itsColorSetCount; i ++)
        {
            aToggle = itsToggles[i];

            if(i == itsCurrentColor)
            {
                // The selected toggle is made non-interactable so it cannot be switched off, which
                // keeps exactly one set on.
                aToggle.SetInteractable(false);
                aToggle.SetIsOn(true);
            }
            else
            {
                aToggle.SetInteractable(true);
                aToggle.SetIsOn(false);
            }
        }
    }


    public void ClickColorToggle(int theIndex)
    {
        if(itsOperationFlag)
        {
            itsCurrentColor = theIndex;
            SetToggles();

            // Setup must have run first, because the callback is invoked without a check.
            itsUpdateSignal(itsColorSets[itsCurrentColor]);

            PlayerPrefs.SetInt(itsPrefsKey, itsCurrentColor);
        }
    }


    public void SetOperationActive(bool theValue)
    {
        itsOperationFlag = theValue;
    }


    public void Setup(Action<FieldColorSet> theUpdateSignal)
    {
        itsUpdateSignal = theUpdateSignal;
        itsUpdateSignal(itsColorSets[itsCurrentColor]);
    }
}
