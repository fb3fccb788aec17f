/*
 * Calls the start callback when Submit is pressed, the "void" button is not held and
 * SelfRaycast2D.Test() succeeds. SetActive turns the check on and off, and SetDelegate must supply
 * the callback before such a press occurs while active.
 */
using System;
using UnityEngine;

public class StartSensorAction : MonoBehaviour
{
    SelfRaycast2D   itsSelfRaycast;

    bool            itsActiveFlag;
    Action          itsStartSignal;

    void    Awake()
    {
        itsSelfRaycast = GetComponent<SelfRaycast2D>();
    }


    void    Update()
    {
        if(itsActiveFlag && Input.GetButtonDown("Submit"))
        {
            if(! Input.GetButton("void"))
            {
                if(itsSelfRaycast.Test())
                {
                    itsStartSignal();
                }
            }
        }
    }


    public void SetActive(bool theValue)
    {
        itsActiveFlag = theValue;
    }


    public void SetDelegate(Action theStartSignal)
    {
        itsStartSignal = theStartSignal;
    }
}
