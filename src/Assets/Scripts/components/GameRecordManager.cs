/*
 * Loads and saves the best-times table through UserDataManager and tells GameMasterController when
 * a record exists.
 */
using UnityEngine;


public class GameRecordManager : MonoBehaviour
{
    public RecordDisplayManager itsRecordDisplay;


    // Records
    HighScoreTable itsHighScore          = new HighScoreTable(8);
    UserDataManager itsUserData;
    GameMasterController itsMasterController;


    // Test time and record update
    void Start()
    {
        itsUserData                      = GetComponent<UserDataManager>();
        itsMasterController              = GetComponent<GameMasterController>();
        byte[] theUserData               = itsUserData.ReadBytes();
        // Saved data is used only if it is exactly 10 bytes; anything else starts an empty table.
        if ((theUserData is not null) &&
            (theUserData.Length == 10))
        {
            itsHighScore.LoadByteArrey(theUserData, 10);
            itsMasterController.SetRecordFlag();
        }
        else
        {
            itsHighScore.ClearTable();
        }
        itsRecordDisplay.SetRecordTable(itsHighScore);
        itsRecordDisplay.UpdateRecord();
    }
    public bool TestTime(int theTime)
    {
        bool theResult                   = false;
        // Times are in tenths of a second and are scored as 1000 minus the time, so faster is
        // higher. For example, 12.3 s (count 123) becomes 877. Times of 1000 or more are never
        // tested.
        if ((theTime < 1000) &&
            itsHighScore.TestScore(1000-theTime))
        {
            itsRecordDisplay.UpdateRecord();
            itsUserData.WriteBytes(itsHighScore.MakeByteArrey(10));
            itsMasterController.SetRecordFlag();
            theResult                    = true;
        }
        return theResult;
    }
}
