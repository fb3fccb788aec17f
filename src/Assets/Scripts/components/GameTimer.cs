/*
 * Counts elapsed play time in tenths of a second for the number display and hands the final count
 * to GameRecordManager.
 */
using UnityEngine;


public class GameTimer : MonoBehaviour
{
    public GameRecordManager itsRecordManager;
    public NumberDisplay itsNumberDisplay;


    int itsTimerCount;
    float itsStartTime;
    bool itsTimerFlag;


    void Update()
    {
        // Updates stop once the count reaches 999 or more. For example, 12.34 s elapsed gives
        // floor(123.4) = 123.
        if (itsTimerFlag &&
            (itsTimerCount < 999))
        {
            int theNewTimerCount     = Mathf.
                                        FloorToInt((Time.time-itsStartTime)*10f);
            if (itsTimerCount<theNewTimerCount)
            {
                itsTimerCount        = theNewTimerCount;
                itsNumberDisplay.SetValue(itsTimerCount);
            }
        }
    }


    // Main flow
    public void StartTimer()
    {
        itsStartTime                 = Time.time;
        itsTimerCount                = 0;
        itsNumberDisplay.SetValue(itsTimerCount);
        itsTimerFlag                 = true;
    }
    public bool StopTimer()
    {
        bool theResult               = false;
        itsTimerFlag                 = false;
        // A count of 999 or more skips the record check, so the result stays false.
        if (itsTimerCount < 999)
            theResult                = itsRecordManager.TestTime(itsTimerCount);
        return theResult;
    }
    public void ClearTimer()
    {
        itsTimerCount                = 0;
        itsNumberDisplay.ResetValue();
    }
}
