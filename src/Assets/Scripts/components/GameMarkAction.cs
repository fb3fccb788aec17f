/*
 * Moves the player's mark across the field one cell per arrow key, taking only the steps the field
 * controller approves. GameFieldController installs two callbacks through SetDelegate. The move
 * check decides whether a direction is open, and the position check hears about each cell reached
 * and answers whether it is the goal. A phase value gates input: STANDBY until GameStart, WAIT or
 * GOAL while keys are accepted, and MOVE while a step is in progress.
 */
using UnityEngine;
using System.Collections;


public class GameMarkAction : MonoBehaviour
{
    enum enumMarkPhase
    {
        INIT,
        STANDBY,
        WAIT,
        MOVE,
        GOAL,
    }

    Transform itsTransform;
    SpriteRenderer itsRenderer;
    SelfRaycast2D itsSelfRaycast;
    Sprite[] itsSprites;


    /// <summary>
    /// Index offsets for directions 0 to 3, meaning up, right, down and left on a 20-wide grid.
    /// </summary>
    readonly int[] itsMoveTable          = new int[4] {20, 1,-20,-1};
    int itsPosition                      = -1;
    Color[] itsColorTable;
    int itsColor;
    enumMarkPhase itsPhase;
    System.Predicate<int> itsMoveCheck;
    System.Predicate<int> itsPositionCheck;


    void Awake()
    {
        itsTransform                     = transform;
        itsRenderer                      = GetComponent<SpriteRenderer>();
        itsSelfRaycast                   = GetComponent<SelfRaycast2D>();
        itsSprites                       = GameSpriteProvider.GetMarks();
        // Hidden until GameStart places it.
        itsRenderer.enabled              = false;
        GetComponent<ArrowKeyInput>().
           SetDelegate(ArrowKeyDown);
        itsPhase                         = enumMarkPhase.STANDBY;
    }


    // Sequence about Game to Goal
    public void GameStart(int thePosition, int theColor)
    {
        // Ignored unless GameReset has returned the mark to STANDBY.
        if (itsPhase == enumMarkPhase.STANDBY)
        {
            itsPosition                  = thePosition;
            itsColor                     = theColor;
            itsTransform.localPosition   = new Vector3(itsPosition%20,
                                                       itsPosition/20,
                                                       -0.1f);
            // SetColor must already have supplied itsColorTable, or this indexing throws.
            itsRenderer.color            = itsColorTable[itsColor];
            itsRenderer.enabled          = true;

            // The start cell is reported too, so the field knows the mark's position before the
            // first move check.
            if (itsPositionCheck(itsPosition))
                itsPhase                 = enumMarkPhase.GOAL;
            else
                itsPhase                 = enumMarkPhase.WAIT;
        }
    }


    // Game reset and (re)set phase standby
    public void GameReset()
    {
        itsRenderer.enabled              = false;
        itsPhase                         = enumMarkPhase.STANDBY;
    }


    // Mark driving sequence
    void ArrowKeyDown(int theDirection)
    {
        // Keys are accepted in WAIT and GOAL, so the mark can leave the goal again. MOVE blocks
        // further keys until the current step finishes.
        if (itsSelfRaycast.Test())
            if ((itsPhase == enumMarkPhase.WAIT) ||
                (itsPhase == enumMarkPhase.GOAL))
                if (itsMoveCheck(theDirection))
                {
                    itsPhase             = enumMarkPhase.MOVE;
                    StartCoroutine("MarkMoveSequence",
                                   theDirection);
                }
    }
    IEnumerator MarkMoveSequence(int theDirection)
    {
        // The 0.05 s delay paces the steps; the position changes only afterwards.
        yield return new WaitForSeconds(0.05f);
        itsPosition                      = itsPosition+
                                           itsMoveTable[theDirection];
        itsTransform.localPosition       = new Vector3(itsPosition%20,
                                                       itsPosition/20,
                                                       -0.1f);
        // Each step flips the colour index between 0 and 1.
        itsColor                         = (itsColor+1)%2;
        itsRenderer.color                = itsColorTable[itsColor];

        if (itsPositionCheck(itsPosition))
            itsPhase                     = enumMarkPhase.GOAL;
        else
            itsPhase                     = enumMarkPhase.WAIT;
    }


    // Color and mark(shape) update handler
    public void SetColor(Color[] theColorTable, int theMarkType)
    {
        itsColorTable                    = theColorTable;
        // Repaints at once with the current index, so a colour change during a game shows
        // immediately.
        itsRenderer.color                = itsColorTable[itsColor];
        itsRenderer.sprite               = itsSprites[theMarkType];
    }


    // Logic control delegate assign
    public void SetDelegate(
        System.Predicate<int> theMoveCheck,
        System.Predicate<int> thePositionCheck)
    {
        itsMoveCheck                     = theMoveCheck;
        itsPositionCheck                 = thePositionCheck;
    }
}
