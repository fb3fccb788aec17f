/*
 * Builds a 20 by 20 grid of cell sprites, generates a random maze on it, and judges the player's
 * mark as it travels from one corner to the opposite one. Cells are stored row by row at index
 * y*20 + x. itsMazeMap marks each cell open (0) or wall (1), and every repaint picks a colour from
 * that value plus the cell's row and column parity. GameStart clears the field, waits, runs
 * MakeMaze, then places GameMarkAction at the start cell and starts GameTimer. The mark asks
 * MarkMoveCheck before each step and reports every cell it lands on to MarkPositionCheck. On the
 * first goal arrival, MarkPositionCheck stops the timer, runs a goal coroutine and calls the end
 * delegate given to SetDelegate.
 */
using System.Collections;
using UnityEngine;


public class GameFieldController : MonoBehaviour
{
    /// <summary>
    /// Opened by GoalSequence2 when the timer reports a new record.
    /// </summary>
    public RecordDisplayManager itsRecordDisplay;
    /// <summary>
    /// Start hands UpdateColorSet to this manager, which uses it to deliver colour sets.
    /// </summary>
    public FieldColorManager itsColorManager;


    // Maze array
    private SpriteRenderer[] itsCellRenderer         = new SpriteRenderer[400];
    /// <summary>
    /// 0 is open and walkable and 1 is wall; MarkMoveCheck allows steps only onto cells holding 0.
    /// </summary>
    private int[] itsMazeMap                         = new int[400];
    /// <summary>
    /// Black and white until UpdateColorSet replaces the table with the set's colours.
    /// </summary>
    private Color[] itsColor                         = new Color[] {
                                                           new Color(0f, 0f, 0f, 1f),
                                                           new Color(1f, 1f, 1f, 1f),
                                                       };
    /// <summary>
    /// Last cell the mark reported through MarkPositionCheck; it stays -1 until the first game
    /// places the mark.
    /// </summary>
    private int itsCurrentPosition                   = -1;
    /// <summary>
    /// Cell 380 is x 0, y 19 and cell 19 is x 19, y 0, two opposite corners. MakeMaze gives all
    /// four corners the value 2, so they never become walls.
    /// </summary>
    private readonly int itsStartPosition            = 380;
    private readonly int itsGoalPosition             = 19;


    // Game private fields
    private GameMarkAction itsGameMark;
    private GameTimer itsTimer;
    /// <summary>
    /// Set by GameStart and cleared at the first goal arrival. The timer stop and goal sequence
    /// therefore run once per game, even if the mark leaves the goal and comes back.
    /// </summary>
    private bool itsActiveFlag;


    // Game initialize
    void Start()
    {
        // Maze array
        Transform theTransform;
        GameObject theGameCell;
        GameObject theBaseCell;
        // The existing child GameCell becomes cell 0 and is the template every other cell is
        // cloned from.
        theTransform                      = transform;
        Sprite theCellSprite              = GameSpriteProvider.GetCell();
        Vector3 thePosition               = new Vector3(0f, 0f, 0f);
        // The drawn size is 55/60 of a unit, while MakeCell places cells one unit apart.
        Vector2 theSize                   = new Vector2(55f / 60f, 55f / 60f);
        System.Array.Fill(itsMazeMap, 0);
        // Find with a plain name looks only at direct children, so GameMark and GameCell must be
        // children of this object.
        itsGameMark                       = theTransform.
                                            Find("GameMark").
                                            GetComponent<GameMarkAction>();
        theBaseCell                       = theTransform.
                                            Find("GameCell").
                                            gameObject;
        theBaseCell.name                  = "GameCell_00_00";
        SpriteRenderer theRenderer        = theBaseCell.
                                            GetComponent<SpriteRenderer>();
        theRenderer.sprite                = theCellSprite;
        theRenderer.size                  = theSize;
        itsCellRenderer[0]                = theRenderer;
        int theIndexY;
        int theIndexX;
        theIndexY                         = 0;
        thePosition.y                     = 0;
        // Row 0 starts at x 1 because the template already fills cell (0,0).
        theIndexX                         = 1;
        // Clones the template for the current theIndexX and theIndexY, which it reads from the
        // enclosing scope, and stores the renderer at y*20 + x. For example, x 3, y 2 becomes
        // GameCell_03_02 at index 43.
        void MakeCell()
        {
            thePosition.x                 = theIndexX;
            theGameCell                   = Instantiate(
                                              theBaseCell,
                                              theTransform);
            theGameCell.name              = "GameCell_"+
                                              theIndexX.ToString("D2")+
                                              "_"+
                                              theIndexY.ToString("D2");
            theGameCell.transform.
            localPosition                 = thePosition;
            theRenderer                   = theGameCell.
                                            GetComponent<SpriteRenderer>();
            theRenderer.sprite            = theCellSprite;
            theRenderer.size              = theSize;
            itsCellRenderer[theIndexY*20+
                            theIndexX]    = theRenderer;
        }
        while (theIndexX < 20)
        {
            MakeCell();
            theIndexX++;
        }
        theIndexY = 1;
        while (theIndexY < 20)
        {
            thePosition.y                 = theIndexY;
            theIndexX = 0;
            while (theIndexX < 20)
            {
                MakeCell();
                theIndexX++;
            }
            theIndexY++;
        }


        // Game mark control func assign
        itsGameMark.SetDelegate(MarkMoveCheck,
                                MarkPositionCheck);


        // Color manager delegate
        itsColorManager.Setup(UpdateColorSet);


        // Setup timer
        itsTimer = GetComponent<GameTimer>();
    }


    /// <summary>
    /// Replaces the colour table, repaints every cell and passes the table and mark shape to the
    /// mark. The index (map + row parity + column parity) % 2 gives open cells a checkerboard of (x
    /// + y) % 2 and flips it for walls. Open cell (1,1) gets colour 0, while a wall there would get
    /// colour 1.
    /// </summary>
    void UpdateColorSet(FieldColorSet theColorSet)
    {
        itsColor                                       = theColorSet.GetColor();
        for (int theIndex = 0; theIndex<(20*20); theIndex++)
            itsCellRenderer[theIndex].color            = itsColor[(itsMazeMap[theIndex]+
                                                                   ((theIndex/20)%2)+
                                                                   ((theIndex%20)%2))%2];
        itsGameMark.SetColor(itsColor, theColorSet.GetMarkType());
    }


    // Game flow
    public void GameStart()
    {
        itsActiveFlag                     = true;
        // Hides the mark and puts it back in standby, so keys are ignored until the new maze is
        // ready.
        itsGameMark.GameReset();
        // Every cell is cleared to open, so the bare checkerboard shows during the one-second
        // wait.
        for (int theIndex = 0; theIndex<400; theIndex++)
        {
            itsMazeMap[theIndex]          = 0;
            itsCellRenderer[theIndex].color
                                          = itsColor[(itsMazeMap[theIndex]+
                                                      ((theIndex/20)%2)+
                                                      ((theIndex%20)%2))%2];
        }
        // Resets the shown time without starting it; StartTimer runs only once the mark is placed.
        itsTimer.ClearTimer();
        // Started by name, so the coroutine method must keep the name GameStartSequence.
        StartCoroutine("GameStartSequence");
    }
    IEnumerator GameStartSequence()
    {
        yield return new WaitForSeconds(1f);
        MakeMaze();
        yield return new WaitForSeconds(0.1f);
        // The start colour index is (0 + 19 + 1) % 2 = 0, while the open start cell is painted (0
        // + 19) % 2 = 1, so the mark differs from its cell. Each step flips both the cell parity
        // and the mark's index, which keeps them different.
        itsGameMark.GameStart(itsStartPosition,
                              ((itsStartPosition%20)+
                               (itsStartPosition/20)+1)%2);
        itsTimer.StartTimer();
    }
    /// <summary>
    /// Grows walls one cell at a time, then copies the result into itsMazeMap and repaints.
    /// theWorkTable holds 0 for an untouched cell, 1 for a candidate wall, 2 for a cell barred from
    /// ever becoming a wall, and 3 for a wall. A candidate touches exactly one wall or grid edge
    /// and has no wall at either far-side corner. Each new wall therefore extends one existing wall
    /// without touching another.
    /// </summary>
    void MakeMaze()
    {
        int[] theWorkTable            = new int[400];
        // Reclassifies a cell after a nearby cell became a wall; values 2 and 3 come back
        // unchanged. Otherwise it counts sides touching a wall or the grid edge. Two or more gives
        // 2, none keeps the old value, and exactly one gives 1. The exception is a wall on one of
        // the two diagonals opposite that side, which gives 2.
        int TestNextCell(int theTestCell)
        {
            int theCellResult         = theWorkTable[theTestCell];
            int theTestCellX          = theTestCell%20;
            int theTestCellY          = theTestCell/20;
            if (theCellResult < 2)
            {
                int theLinkCount      = 0;
                int theLinkPoint      = -1;
                // The grid edge counts as a wall. An edge cell can therefore become a wall only as
                // the first cell of a new branch, and corners, touching two edges, always get 2.
                if ((theTestCellY == 19) ||
                    ((theTestCellY < 19) &&
                     (theWorkTable[theTestCell+20] == 3)))
                {
                    theLinkCount++;
                    theLinkPoint      = 0;
                }
                if ((theTestCellX == 19) ||
                    ((theTestCellX < 19) &&
                     (theWorkTable[theTestCell+ 1] == 3)))
                {
                    theLinkCount++;
                    theLinkPoint      = 1;
                }
                if ((theTestCellY == 0) ||
                    ((0 < theTestCellY) &&
                     (theWorkTable[theTestCell-20] == 3)))
                {
                    theLinkCount++;
                    theLinkPoint      = 2;
                }
                if ((theTestCellX == 0) ||
                    ((0 < theTestCellX) &&
                     (theWorkTable[theTestCell- 1] == 3)))
                {
                    theLinkCount++;
                    theLinkPoint      = 3;
                }

                if (1 < theLinkCount)
                {
                    theCellResult     = 2;
                }
                else if (theLinkCount == 1)
                {
                    bool theHitFlag   = false;
                    // Take a cell whose only wall touches it from above (case 0). It also checks
                    // the diagonals below it, -19 and -21, because a wall there would meet the new
                    // wall corner to corner.
                    switch (theLinkPoint)
                    {
                        // Upper
                        case  0:
                            if ((theTestCellX < 19) &&
                                (0 < theTestCellY) &&
                                (theWorkTable[theTestCell-19] == 3))
                                theHitFlag = true;
                            if ((0 < theTestCellX) &&
                                (0 < theTestCellY) &&
                                (theWorkTable[theTestCell-21] == 3))
                                theHitFlag = true;
                            theCellResult = theHitFlag ? 2 : 1;
                            break;
                        // Right
                        case  1:
                            if ((0 < theTestCellX) &&
                                (0 < theTestCellY) &&
                                (theWorkTable[theTestCell-21] == 3))
                                theHitFlag = true;
                            if ((0 < theTestCellX) &&
                                (theTestCellY < 19) &&
                                (theWorkTable[theTestCell+19] == 3))
                                theHitFlag = true;
                            theCellResult = theHitFlag ? 2 : 1;
                            break;
                        // Lower
                        case  2:
                            if ((0 < theTestCellX) &&
                                (theTestCellY < 19) &&
                                (theWorkTable[theTestCell+19] == 3))
                                theHitFlag = true;
                            if ((theTestCellX < 19) &&
                                (theTestCellY < 19) &&
                                (theWorkTable[theTestCell+21] == 3))
                                theHitFlag = true;
                            theCellResult = theHitFlag ? 2 : 1;
                            break;
                        // Left
                        case  3:
                            if ((theTestCellX < 19) &&
                                (theTestCellY < 19) &&
                                (theWorkTable[theTestCell+21] == 3))
                                theHitFlag = true;
                            if ((theTestCellX < 19) &&
                                (0 < theTestCellY) &&
                                (theWorkTable[theTestCell-19] == 3))
                                theHitFlag = true;
                            theCellResult = theHitFlag ? 2 : 1;
                            break;
                    }
                }
            }
            return theCellResult;
        }
        // Interior cells start at 0, the four edges at 1 and the four corners at 2. The first wall
        // therefore always grows from the edge, and the start and goal corners stay open.
        for (int theIndexX =1; theIndexX<19; theIndexX++)
        {
            for (int theIndexY=1; theIndexY<19; theIndexY++)
                theWorkTable[theIndexX*20+theIndexY] = 0;
            theWorkTable[theIndexX*20+ 0] = 1;
            theWorkTable[theIndexX*20+19] = 1;
            theWorkTable[theIndexX+  0]   = 1;
            theWorkTable[theIndexX+400-20]= 1;
        }
        theWorkTable[  0]                 = 2;
        theWorkTable[ 19]                 = 2;
        theWorkTable[400-20]              = 2;
        theWorkTable[400- 1]              = 2;


        int    theIndex;
        // Holds up to 400 entries, enough for every cell the full scan can find.
        int[]  theLinkTable               = new int[400];
        int    theLinkCount;
        int    theCurrentCell             = -1;
        int    theCurrentX                = -1;
        int    theCurrentY                = -1;
        // Each pass turns one 1 into a 3, and no cell ever returns to 1. The loop therefore ends
        // after at most 400 passes, once no candidate is left.
        while (true)
        {
            theLinkCount                  = 0;
            // 88% of the time the next wall is chosen among the candidate neighbours of the wall
            // just placed, so walls mostly grow as continuous runs. Otherwise, or when no
            // neighbour qualifies, any candidate in the grid may be chosen.
            if ((Random.value < 0.88f) &&
                (0<=theCurrentCell))
            {
                if ((theCurrentX<19) &&
                    (theWorkTable[theCurrentCell+ 1] == 1))
                {
                    theLinkTable[theLinkCount] = theCurrentCell+ 1;
                    theLinkCount++;
                }
                if ((0<theCurrentX) &&
                    (theWorkTable[theCurrentCell- 1] == 1))
                {
                    theLinkTable[theLinkCount] = theCurrentCell- 1;
                    theLinkCount++;
                }
                if ((theCurrentY<19) &&
                    (theWorkTable[theCurrentCell+20] == 1))
                {
                    theLinkTable[theLinkCount] = theCurrentCell+20;
                    theLinkCount++;
                }
                if ((0<theCurrentY) &&
                    (theWorkTable[theCurrentCell-20] == 1))
                {
                    theLinkTable[theLinkCount] = theCurrentCell-20;
                    theLinkCount++;
                }
            }
            if (theLinkCount == 0)
            {
                for (theIndex=0; theIndex<400; theIndex++)
                {
                    if (theWorkTable[theIndex] == 1)
                    {
                        theLinkTable[theLinkCount] = theIndex;
                        theLinkCount++;
                    }
                }
            }
            if (theLinkCount == 0)
            {
                break;
            }

            // Random.Range with int bounds excludes the upper bound, so this picks one of the
            // theLinkCount entries.
            theCurrentCell                = theLinkTable[Random.Range(0,
                                                                      theLinkCount)];
            theWorkTable[theCurrentCell]  = 3;
            theCurrentX                   = theCurrentCell%20;
            theCurrentY                   = theCurrentCell/20;
            // All eight neighbours are retested, since a new wall can change both their side count
            // and their diagonal check.
            if (theCurrentX<19)
                theWorkTable[theCurrentCell+ 1] = TestNextCell(theCurrentCell+ 1);
            if (0<theCurrentX)
                theWorkTable[theCurrentCell- 1] = TestNextCell(theCurrentCell- 1);
            if (theCurrentY<19)
                theWorkTable[theCurrentCell+20] = TestNextCell(theCurrentCell+20);
            if (0<theCurrentY)
                theWorkTable[theCurrentCell-20] = TestNextCell(theCurrentCell-20);
            if ((theCurrentX<19) &&
                (theCurrentY<19))
                theWorkTable[theCurrentCell+21] = TestNextCell(theCurrentCell+21);
            if ((0<theCurrentX) &&
                (theCurrentY<19))
                theWorkTable[theCurrentCell+19] = TestNextCell(theCurrentCell+19);
            if ((theCurrentX<19) &&
                (0<theCurrentY))
                theWorkTable[theCurrentCell-19] = TestNextCell(theCurrentCell-19);
            if ((0<theCurrentX) &&
                (0<theCurrentY))
                theWorkTable[theCurrentCell-21] = TestNextCell(theCurrentCell-21);
        }


        for (theIndex=0; theIndex<400; theIndex++)
        {
            // Only value 3 becomes wall; cells left at 0, 1 or 2 all end up open.
            itsMazeMap[theIndex]          = (theWorkTable[theIndex] < 3) ? 0 : 1;
            itsCellRenderer[theIndex].color
                                          = itsColor[(itsMazeMap[theIndex]+
                                                      ((theIndex/20)%2)+
                                                      ((theIndex%20)%2))%2];
        }
    }


    /// <summary>
    /// Tells whether the mark may step from itsCurrentPosition in a direction. The directions are 0
    /// up (+20), 1 right (+1), 2 down (-20) and 3 left (-1), the same order as GameMarkAction's
    /// move table. The edge test runs first, so the neighbour index stays within 0..399. Any other
    /// direction value returns false.
    /// </summary>
    bool MarkMoveCheck(int theDirection)
    {
        bool theResult                    = false;
        int theX                          = itsCurrentPosition%20;
        int theY                          = itsCurrentPosition/20;
        switch(theDirection)
        {
            case 0:
                // Upper
                if ((theY < 19) &&
                    (itsMazeMap[itsCurrentPosition+20] == 0))
                    theResult             = true;
                break;
            case 1:
                // Right
                if ((theX < 19) &&
                    (itsMazeMap[itsCurrentPosition+1] == 0))
                    theResult             = true;
                break;
            case 2:
                // Lower
                if ((0 < theY) &&
                    (itsMazeMap[itsCurrentPosition-20] == 0))
                    theResult             = true;
                break;
            case 3:
                // Left
                if ((0 < theX) &&
                    (itsMazeMap[itsCurrentPosition-1] == 0))
                    theResult             = true;
                break;
        }
        return theResult;
    }
    /// <summary>
    /// Called by the mark for every cell it lands on, the start cell included. It records the
    /// position, plays the move sound, and returns true only on the goal cell.
    /// </summary>
    bool MarkPositionCheck(int thePosition)
    {
        bool theResult                    = false;
        AudioClipPlayer.PlayMove();
        itsCurrentPosition                = thePosition;
        if (itsCurrentPosition == itsGoalPosition)
        {
            if (itsActiveFlag)
            {
                itsActiveFlag             = false;
                // StopTimer returns true for a new record, which selects the sequence that also
                // opens the record display.
                if (itsTimer.StopTimer())
                    StartCoroutine("GoalSequence2");
                else
                    StartCoroutine("GoalSequence1");
            }
            theResult                     = true;
        }
        return theResult;
    }
    IEnumerator GoalSequence1()
    {
        yield return new WaitForSeconds(0.2f);
        AudioClipPlayer.PlayGoal();
        itsGameEndSignal();
    }
    /// <summary>
    /// After the goal sound it waits 0.5 s, opens the record display, and waits one more frame
    /// before signalling the end.
    /// </summary>
    IEnumerator GoalSequence2()
    {
        yield return new WaitForSeconds(0.2f);
        AudioClipPlayer.PlayGoal();
        yield return new WaitForSeconds(0.5f);
        itsRecordDisplay.OpenRecord(true);
        yield return null;
        itsGameEndSignal();
    }


    // End of game logic
    System.Action itsGameEndSignal;
    /// <summary>
    /// Must be set before any goal is reached; GameMasterController sets it in Awake.
    /// </summary>
    public void SetDelegate(System.Action theGameEndSignal)
    {
        itsGameEndSignal = theGameEndSignal;
    }
}
