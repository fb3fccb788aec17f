/*
 * Tracks the selected tab, starting at tab 0, keeps only the other tabs clickable, and passes each
 * click to the callback, which SetDelegate must set before any click.
 */
using System;
using UnityEngine;

public class UiTabButton : MonoBehaviour
{
    public UiButtonSwitcher[]   itsTabs;

    int             itsCurrentTab;
    Action<int>     itsTabSignal;


    void    Start()
    {
        SetTabs();
    }


    void    SetTabs()
    {
        for(int i = 0; i < itsTabs.Length; i ++)
        {
            itsTabs[i].SetInteractable(i != itsCurrentTab);
        }
    }


    public void ClickTab(int theIndex)
    {
        itsCurrentTab = theIndex;
        SetTabs();

        itsTabSignal(theIndex);
    }


    public void SetDelegate(Action<int> theTabSignal)
    {
        itsTabSignal = theTabSignal;
    }
}
