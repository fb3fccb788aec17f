/*
 * Drives the top-level game flow through an ordered phase value: opening, standby, start, run,
 * goal, ending and quit. Awake hooks the global fader so the opening sequence runs after the
 * fade-in. It also connects the field's end-of-game callback and the start sensor's command.
 * CommandStart and GameEnded switch between standby and a running game, turning the start and
 * record buttons off and on. CommandQuit disables all input and fades out before quitting.
 */
using UnityEngine;
using System.Collections;


public class GameMasterController : MonoBehaviour
{
    /// <summary>
    /// CommandQuit compares phases by their order, so the members must stay in this sequence.
    /// </summary>
    enum enumGamePhase
    {
        INIT,
        OPENING,
        STANDBY,
        START,
        RUN,
        GOAL,
        ENDING,
        QUIT,
    }


    [SerializeField] GameFieldController itsGameField;
    [SerializeField] StartSensorAction   itsStartSensor;
    [SerializeField] UiButtonSwitcher    itsQuitButton;
    [SerializeField] UiButtonSwitcher    itsHelpButton;
    [SerializeField] UiButtonSwitcher    itsRecordButton;
    [SerializeField] UiButtonSwitcher    itsStartButton;
    [SerializeField] UiButtonSwitcher    itsPrefsButton;
    [SerializeField] UiButtonSwitcher    itsAudioButton;
    [SerializeField] UiButtonSwitcher    itsWinSizeButton;


    /// <summary>
    /// Set by GameRecordManager once a record exists; the record button is enabled only while this
    /// is true.
    /// </summary>
    bool itsRecordFlag;


    enumGamePhase itsPhase;


    void Awake()
    {
        itsPhase                         = enumGamePhase.OPENING;

        // Global fade setup
        GlobalFader.SetStartDelegate(
        () =>
        {
            // The opening sequence starts only from the callback of the 0.5 s fade-in.
            GlobalFader.FadeIn(0.5f,
            () =>
            {
                StartCoroutine("OpeningSequence");
            });
        });


        // Setup delegate func
        itsGameField.SetDelegate(GameEnded);
        itsStartSensor.SetDelegate(CommandStart);
    }


    // Game sequence controller
    IEnumerator OpeningSequence()
    {
        yield return new WaitForSeconds(0.5f);
        // Input acceptable
        GetComponent<MouseClickDispatcher>().SetActive(true);
        itsQuitButton.SetInteractable(true);
        itsHelpButton.SetInteractable(true);
        if (itsRecordFlag)
            itsRecordButton.SetInteractable(true);
        itsStartButton.SetInteractable(true);
        itsPrefsButton.SetInteractable(true);
        itsAudioButton.SetInteractable(true);
        itsWinSizeButton.SetInteractable(true);
        // Prepare game
        itsPhase                         = enumGamePhase.STANDBY;
        itsStartSensor.SetActive(true);
    }
    public void CommandStart()
    {
        // Works only from STANDBY, so start commands during a game are ignored; the sensor is also
        // switched off.
        if (itsPhase == enumGamePhase.STANDBY)
        {
            itsPhase                     = enumGamePhase.START;
            itsStartSensor.SetActive(false);
            StartCoroutine("GameStartSequence");
        }
    }
    IEnumerator GameStartSequence()
    {
        // Waits one frame before disabling the record and start buttons.
        yield return null;
        itsRecordButton.SetInteractable(false);
        itsStartButton.SetInteractable(false);
        yield return new WaitForSeconds(0.1f);
        itsPhase                         = enumGamePhase.RUN;
        itsGameField.GameStart();
    }
    public void CommandQuit()
    {
        // Allowed in STANDBY, START, RUN and GOAL; once ENDING is set, further quit commands are
        // ignored.
        if ((enumGamePhase.OPENING < itsPhase) &&
            (itsPhase < enumGamePhase.ENDING))
        {
            itsPhase                     = enumGamePhase.ENDING;
            itsStartSensor.SetActive(false);
            StartCoroutine("QuitSequence");
        }
    }
    IEnumerator QuitSequence()
    {
        yield return null;
        // Input non-acceptable
        itsQuitButton.SetInteractable(false);
        itsHelpButton.SetInteractable(false);
        itsRecordButton.SetInteractable(false);
        itsStartButton.SetInteractable(false);
        itsPrefsButton.SetInteractable(false);
        itsAudioButton.SetInteractable(false);
        itsWinSizeButton.SetInteractable(false);
        yield return new WaitForSeconds(0.1f);
        // Fade out
        GlobalFader.FadeOut(0.5f, GameQuit);
    }
    void GameQuit()
    {
        itsPhase                         = enumGamePhase.QUIT;
        // Application.Quit has no effect in the editor, so a message is printed there instead.
        if (Application.isEditor)
            print("QUIT");
        else
            Application.Quit();
    }
    /// <summary>
    /// Called by the field after its goal sequence; after 0.1 s the game is back in STANDBY and can
    /// be started again.
    /// </summary>
    void GameEnded()
    {
        itsPhase                         = enumGamePhase.GOAL;
        StartCoroutine("GameEndSequence");
    }
    IEnumerator GameEndSequence()
    {
        yield return new WaitForSeconds(0.1f);
        if (itsRecordFlag)
            itsRecordButton.SetInteractable(true);
        itsStartButton.SetInteractable(true);
        itsPhase                         = enumGamePhase.STANDBY;
        itsStartSensor.SetActive(true);
    }


    public void SetRecordFlag()
    {
        itsRecordFlag                    = true;
    }
}
