/*
 * Sets a Toggle's interactable state, and sets its on state without firing onValueChanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiToggleSwitcher : MonoBehaviour
{
    public void SetInteractable(bool theValue)
    {
        GetComponent<Toggle>().interactable = theValue;
    }


    public void SetIsOn(bool theValue)
    {
        GetComponent<Toggle>().SetIsOnWithoutNotify(theValue);
    }
}
