/*
 * Polls the Up, Right, Down and Left buttons each frame and reports every new press to a callback
 * as 0, 1, 2 or 3. Polling starts only when SetDelegate supplies the callback, and nothing is
 * reported while the "void" button is held.
 */
using System;
using UnityEngine;

public class ArrowKeyInput : MonoBehaviour
{
    bool    itsActiveFlag;
    Action<int> itsArrowKeySignal;


    void    Update()
    {
        if(itsActiveFlag)
        {
            if(! Input.GetButton("void"))
            {
                // Each direction is tested separately, so two presses in one frame make two calls.
                if(Input.GetButtonDown("Up"))
                {
                    itsArrowKeySignal(0);
                }

                if(Input.GetButtonDown("Right"))
                {
                    itsArrowKeySignal(1);
                }

                if(Input.GetButtonDown("Down"))
                {
                    itsArrowKeySignal(2);
                }

                if(Input.GetButtonDown("Left"))
                {
                    itsArrowKeySignal(3);
                }
            }
        }
    }


    public void SetDelegate(Action<int> theArrowKeySignal)
    {
        itsArrowKeySignal = theArrowKeySignal;
        itsActiveFlag = true;
    }
}
