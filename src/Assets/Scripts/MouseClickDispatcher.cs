/*
 * Turns UI event handling on or off by enabling or disabling the assigned EventSystem.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MouseClickDispatcher : MonoBehaviour
{
    public EventSystem  itsEventSystem;


    public void SetActive(bool theValue)
    {
        itsEventSystem.enabled = theValue;
    }
}
