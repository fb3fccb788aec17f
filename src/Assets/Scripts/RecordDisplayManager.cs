/*
 * Shows a panel of eight score displays behind a fade and can mark the newest entry and make it
 * blink. SetRecordTable must supply the table before UpdateRecord runs. UpdateRecord copies the
 * scores into the displays and records the index of the new entry. OpenRecord(true) then places
 * the mark next to that entry, and the entry blinks once the fade-in has finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RecordDisplayManager : MonoBehaviour
{
    GameObject   itsPanel;

    UiButtonSwitcher itsCloseButton;
    Transform    itsRecordMarkTransform;

    NumberDisplay[]  itsNumberDisplay = new NumberDisplay[8];

    readonly float  itsFadeTime = 0.25f;
    readonly Color  itsFadeColor = new Color(136.0f / 255.0f, 136.0f / 255.0f, 136.0f / 255.0f, 1.0f);

    Vector3 itsMarkPosition;
    Vector3 itsMarkOffset;

    /// <summary>
    /// -1 means there is no new entry, so no mark appears and nothing blinks until UpdateRecord
    /// sets a real index.
    /// </summary>
    int             itsUpdateIndex = -1;
    HighScoreTable  itsRecordTable;
    bool            itsUpdateFlag;


// Unity Action Control ---

    void    Awake()
    {
        Transform   aPanel = transform.Find("RecordPanel");
        Transform   aCloseButton = aPanel.Find("CloseButton");

        Sprite[]    aDigits = GameSpriteProvider.GetDigits();

        itsPanel = aPanel.gameObject;

        for(int i = 0; i < 8; i ++)
        {
            // Finds the children named RecordDisplay1 through RecordDisplay8.
            itsNumberDisplay[i] = aPanel.Find("RecordDisplay" + (i + 1).ToString("D1")).GetComponent<NumberDisplay>();
            itsNumberDisplay[i].SetDigitSprites(aDigits);
        }

        itsCloseButton = aCloseButton.GetComponent<UiButtonSwitcher>();

        UiSpriteUtil.SetupButtonS(aCloseButton, GameSpriteProvider.GetButtons(), 28);

        itsRecordMarkTransform = aPanel.Find("RecordMark");

        itsMarkPosition = itsRecordMarkTransform.localPosition;
        // The gap between the first two displays. The mark for entry n goes at the base position
        // plus n times this gap, which assumes the displays are evenly spaced.
        itsMarkOffset = itsNumberDisplay[1].transform.localPosition - itsNumberDisplay[0].transform.localPosition;

        itsRecordMarkTransform.GetComponent<Image>().sprite = GameSpriteProvider.GetRecordMark();
        aPanel.Find("RecordFrame").GetComponent<Image>().sprite = GameSpriteProvider.GetUiFrame();
        aPanel.Find("RecordLabel").GetComponent<Image>().sprite = GameSpriteProvider.GetRecordLabel();
    }


// Public Action Control ---

    public void OpenRecord(bool theUpdateFlag)
    {
        itsUpdateFlag = theUpdateFlag;

        if(itsUpdateFlag && (0 <= itsUpdateIndex))
        {
            itsRecordMarkTransform.localPosition = itsMarkPosition + itsMarkOffset * itsUpdateIndex;
            itsRecordMarkTransform.gameObject.SetActive(true);
        }
        else
        {
            itsRecordMarkTransform.gameObject.SetActive(false);
        }

        GlobalFader.FadeOut(itsFadeTime, itsFadeColor, OpenRecord1);
    }


    void    OpenRecord1()
    {
        itsPanel.SetActive(true);
        GlobalFader.FadeIn(itsFadeTime, OpenRecord2);
    }


    void    OpenRecord2()
    {
        itsCloseButton.SetInteractable(true);

        if(itsUpdateFlag && (0 <= itsUpdateIndex))
        {
            StartCoroutine("BlinkSequence");
        }
    }


    IEnumerator BlinkSequence()
    {
        // Waits 0.2 s after the fade-in, then calls Blink(5) on the new entry.
        yield return new WaitForSeconds(0.2f);
        itsNumberDisplay[itsUpdateIndex].Blink(5);
    }


    public void CloseRecord()
    {
        // Disabled first, so the close button cannot be pressed twice while the fade runs.
        itsCloseButton.SetInteractable(false);
        GlobalFader.FadeOut(itsFadeTime, itsFadeColor, CloseRecord1);
    }


    void    CloseRecord1()
    {
        itsPanel.SetActive(false);
        GlobalFader.FadeIn(itsFadeTime);
    }


    public void UpdateRecord() 
    {
        int     aScore;

        itsUpdateIndex = itsRecordTable.GetUpdate().Item1;        

        for(int i = 0; i < 8; i ++)
        {
            aScore = itsRecordTable[i];

            // Stops at the first score that is zero or less; the displays after it keep whatever
            // they showed before.
            if(aScore <= 0)
            {
                break;
            }
        
            // Shows 1000 minus the stored score, so a stored 750 is displayed as 250.
            itsNumberDisplay[i].SetValue(1000 - aScore);
        }
    }


    public void SetRecordTable(HighScoreTable theRecordTable)
    {
        itsRecordTable = theRecordTable;
    }
}
