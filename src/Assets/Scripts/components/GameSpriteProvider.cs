/*
 * Cuts every sprite the game uses out of one texture atlas and hands them out through static
 * getters. Awake builds each sprite with Sprite.Create, whose rectangles are in texture pixels
 * counted from the bottom-left corner. The sprites go into static fields, so one instance fills
 * them for the whole game. Arrays are allocated in field initializers and only their elements are
 * set in Awake. An array fetched early, as GameMarkAction.Awake does, is therefore the same array
 * that later holds the sprites. Single-sprite getters, by contrast, return null until Awake has
 * run.
 */
using UnityEngine;



public class GameSpriteProvider : MonoBehaviour
{
    /// <summary>
    /// The shared atlas that every region below is read from.
    /// </summary>
    public Texture2D itsBaseTexture;
    /// <summary>
    /// Three mark shapes, selected by the mark type passed to GameMarkAction.SetColor.
    /// </summary>
    static Sprite[] itsMarkSprites       = new Sprite[3];
    static Sprite itsCellSprite;
    static Sprite itsPlaneSprite;
    static Sprite[] itsDigitSprites      = new Sprite[12];
    static Sprite itsDotSprite;
    static Sprite[] itsButtonSprites     = new Sprite[32];
    static Sprite[] itsCheckboxSprites   = new Sprite[2];
    static Sprite[] itsSliderSprites     = new Sprite[3];
    static Sprite[] itsToggleSprites     = new Sprite[2];
    static Sprite[] itsTabSprites        = new Sprite[5];
    static Sprite itsUiFrameSprite;
    static Sprite itsRecordLabelSprite;
    static Sprite itsRecordMarkSprite;
    static Sprite itsPrefsLabelSprite;
    static Sprite itsAudioLabelSprite;
    static Sprite itsWinSizeLabelSprite;
    static Sprite itsTitleSprite;


    void Awake()
    {
        // Common defines
        Vector2 thePivotCenter           = new Vector2(0.5f, 0.5f);
        // Nine-slice borders as left, bottom, right and top in pixels. They are 8 on each side for
        // the cell tile and 12 for the UI frame, the tabs and the first slider sprite.
        Vector4 thePivotBorder32         = new Vector4(8f, 8f, 8f, 8f);
        Vector4 thePivotBorder48         = new Vector4(12f, 12f, 12f, 12f);
        // At 48 pixels per unit a 28-pixel tile is about 0.58 units wide; at 200 the same tile is
        // 0.14 units.
        float theSpritePPU               = 48f;
        float theSpritePPU_HD            = 200f;
        // No edge padding and full-rectangle meshes, so each sprite is a plain quad over its
        // rectangle.
        uint theExtrudeEdges             = 0;
        SpriteMeshType theSpriteMeshType = SpriteMeshType.FullRect;


        // Arrow mark sprites
        itsMarkSprites[0]                = Sprite.
                                           Create(itsBaseTexture,
                                                  new Rect(34f, 256f+2f, 28f, 28f),
                                                  thePivotCenter,
                                                  theSpritePPU,
                                                  theExtrudeEdges,
                                                  theSpriteMeshType);
        // The 28-pixel tiles in the row at y 258 sit on a 32-pixel pitch: the cell at x 2, the
        // marks at 34, 66 and 98, and the UI frame at 130.
        itsMarkSprites[1]                = Sprite.
                                           Create(itsBaseTexture,
                                                  new Rect(66f, 256f+2f, 28f, 28f),
                                                  thePivotCenter,
                                                  theSpritePPU,
                                                  theExtrudeEdges,
                                                  theSpriteMeshType);
        itsMarkSprites[2]                = Sprite.
                                           Create(itsBaseTexture,
                                                  new Rect(98f, 256f+2f, 28f, 28f),
                                                  thePivotCenter,
                                                  theSpritePPU,
                                                  theExtrudeEdges,
                                                  theSpriteMeshType);


        // Maze sprites
        itsCellSprite                    = Sprite.
                                           Create(itsBaseTexture,
                                                  new Rect(2f, 256f+2f, 28f, 28f),
                                                  thePivotCenter,
                                                  theSpritePPU,
                                                  theExtrudeEdges,
                                                  theSpriteMeshType,
                                                  thePivotBorder32);
        // Uses the same pixels and borders as the cell sprite but at 200 pixels per unit instead
        // of 48, so it is 48/200 of the cell's size. FaderSpriteSetup puts it on the fader Image.
        itsPlaneSprite                   = Sprite.
                                           Create(itsBaseTexture,
                                                  new Rect(2f, 256f+2f, 28f, 28f),
                                                  thePivotCenter,
                                                  theSpritePPU_HD,
                                                  theExtrudeEdges,
                                                  theSpriteMeshType,
                                                  thePivotBorder32);


        // Time display sprites
        Rect theDigitRect;
        // Twelve 40 by 60 digit tiles in one row at y 450 on a 42-pixel pitch. Tile i starts at x
        // 1 + 42i, so tile 11 starts at 463 and ends at 503, next to the dot at 504.
        for (int theIndex=0; theIndex<12; theIndex++)
        {
            theDigitRect                 = new Rect(1f+(40f+2f)*theIndex,
                                                    448f+2f,
                                                    40f,
                                                    60f);
            // At 200 pixels per unit each digit shows as 0.2 by 0.3 units.
            itsDigitSprites[theIndex]    = Sprite.
                                           Create(itsBaseTexture,
                                                  theDigitRect,
                                                  thePivotCenter,
                                                  theSpritePPU_HD,
                                                  theExtrudeEdges,
                                                  theSpriteMeshType);
        }
        // Dot sprite
        itsDotSprite                     = Sprite.
                                           Create(itsBaseTexture,
                                                  new Rect(504f, 448f, 8f, 8f),
                                                  thePivotCenter,
                                                  theSpritePPU_HD,
                                                  theExtrudeEdges,
                                                  theSpriteMeshType);


        // Button sprites
        Rect theButtonRect;
        // Buttons form 8 columns of 4 tiles, each 60 by 60 on a 64-pixel pitch, stored column by
        // column at index x*4 + y. Column x starts at 2 + 64x and row y at 194 - 64y, stepping
        // down the atlas. For example, index 13 is column 3, row 1, at (194, 130).
        for (int theIndexX=0; theIndexX<8; theIndexX++)
        {
            for (int theIndexY=0; theIndexY<4; theIndexY++)
            {
                theButtonRect            = new Rect(2f+(60f+4f)*theIndexX,
                                                    256f-(60f+2f)-theIndexY*64f,
                                                    60f,
                                                    60f);
                // The last entry, 31, is column 7, row 3, at (450, 2).
                itsButtonSprites[theIndexX*4+
                                 theIndexY] = Sprite.
                                           Create(itsBaseTexture,
                                                  theButtonRect,
                                                  thePivotCenter,
                                                  theSpritePPU_HD,
                                                  theExtrudeEdges,
                                                  theSpriteMeshType);
            }
        }
        // The checkbox pair is a 32-pixel tile at (164, 260) and a 16-pixel tile at (212, 268).
        // The extra 8 in y at half the size puts both centres at height 276.
        itsCheckboxSprites[0]            = Sprite.
                                           Create(itsBaseTexture,
                                                  new Rect(160f+4f,
                                                           256f+4f,
                                                           32f,
                                                           32f),
                                                  thePivotCenter,
                                                  theSpritePPU_HD,
                                                  theExtrudeEdges,
                                                  theSpriteMeshType);
        itsCheckboxSprites[1]            = Sprite.
                                           Create(itsBaseTexture,
                                                  new Rect(208f+4f,
                                                           256f+4f+8f,
                                                           16f,
                                                           16f),
                                                  thePivotCenter,
                                                  theSpritePPU_HD,
                                                  theExtrudeEdges,
                                                  theSpriteMeshType);
        // Entries 0 and 1 are one and the same 36-pixel sprite with 12-pixel borders; entry 2 is a
        // separate 32-pixel tile at (284, 260).
        itsSliderSprites[0]              = Sprite.
                                           Create(itsBaseTexture,
                                                  new Rect(242f,
                                                           256f+2f,
                                                           36f,
                                                           36f),
                                                  thePivotCenter,
                                                  theSpritePPU_HD,
                                                  theExtrudeEdges,
                                                  theSpriteMeshType,
                                                  thePivotBorder48);
        itsSliderSprites[1]              = itsSliderSprites[0];
        itsSliderSprites[2]              = Sprite.
                                           Create(itsBaseTexture,
                                                  new Rect(280f+4f,
                                                           256f+4f,
                                                           32f,
                                                           32f),
                                                  thePivotCenter,
                                                  theSpritePPU_HD,
                                                  theExtrudeEdges,
                                                  theSpriteMeshType);
        // Same pattern as the checkbox: 32 pixels at (324, 260) and 16 pixels at (372, 268), both
        // centred at height 276.
        itsToggleSprites[0]              = Sprite.
                                           Create(itsBaseTexture,
                                                  new Rect(320f+4f,
                                                           256f+4f,
                                                           32f,
                                                           32f),
                                                  thePivotCenter,
                                                  theSpritePPU_HD,
                                                  theExtrudeEdges,
                                                  theSpriteMeshType);
        itsToggleSprites[1]              = Sprite.
                                           Create(itsBaseTexture,
                                                  new Rect(372f,
                                                           256f+4f+8f,
                                                           16f,
                                                           16f),
                                                  thePivotCenter,
                                                  theSpritePPU_HD,
                                                  theExtrudeEdges,
                                                  theSpriteMeshType);
        Rect theTabRect;
        // Five 28-pixel tab tiles in the row above the marks, at y 290, starting at x 2 + 32i, so
        // tab 4 is at x 130. A 12-pixel border on every side leaves a 4-pixel centre.
        for (int theIndex=0; theIndex<5; theIndex++)
        {
            theTabRect                   = new Rect(2f+32f*theIndex,
                                                    256f+2f+32f,
                                                    28f,
                                                    28f);
            itsTabSprites[theIndex]      = Sprite.
                                           Create(itsBaseTexture,
                                                  theTabRect,
                                                  thePivotCenter,
                                                  theSpritePPU_HD,
                                                  theExtrudeEdges,
                                                  theSpriteMeshType,
                                                  thePivotBorder48);
        }
        // At x 130 this is the fifth tile of the y 258 row.
        itsUiFrameSprite                 = Sprite.
                                           Create(itsBaseTexture,
                                                  new Rect(128f+2f, 256f+2f, 28f, 28f),
                                                  thePivotCenter,
                                                  theSpritePPU_HD,
                                                  theExtrudeEdges,
                                                  theSpriteMeshType,
                                                  thePivotBorder48);
        // A 252 by 60 tile at (2, 386), just above the title tile that starts at y 322.
        itsRecordLabelSprite             = Sprite.
                                           Create(itsBaseTexture,
                                                  new Rect(2f, 320f+64f+2f, 252f, 60f),
                                                  thePivotCenter,
                                                  theSpritePPU_HD,
                                                  theExtrudeEdges,
                                                  theSpriteMeshType);
        // 466 - 28 - 30 puts this 60 by 30 tile at y 408, so its top edge is at 438.
        itsRecordMarkSprite              = Sprite.
                                           Create(itsBaseTexture,
                                                  new Rect(448f+2f, 466f-28f-30f, 60f, 30f),
                                                  thePivotCenter,
                                                  theSpritePPU_HD,
                                                  theExtrudeEdges,
                                                  theSpriteMeshType);
        // The prefs and audio labels share y 370, and the WinSize label sits above the audio label
        // at y 410.
        itsPrefsLabelSprite              = Sprite.
                                           Create(itsBaseTexture,
                                                  new Rect(352f+2f, 370f, 124f, 36f),
                                                  thePivotCenter,
                                                  theSpritePPU_HD,
                                                  theExtrudeEdges,
                                                  theSpriteMeshType);
        itsAudioLabelSprite              = Sprite.
                                           Create(itsBaseTexture,
                                                  new Rect(256f+2f, 370f, 92f, 36f),
                                                  thePivotCenter,
                                                  theSpritePPU_HD,
                                                  theExtrudeEdges,
                                                  theSpriteMeshType);
        itsWinSizeLabelSprite            = Sprite.
                                           Create(itsBaseTexture,
                                                  new Rect(256f+2f, 410f, 188f, 36f),
                                                  thePivotCenter,
                                                  theSpritePPU_HD,
                                                  theExtrudeEdges,
                                                  theSpriteMeshType);
        // At 200 pixels per unit this 252 by 60 tile shows as 1.26 by 0.3 units.
        itsTitleSprite                   = Sprite.
                                           Create(itsBaseTexture,
                                                  new Rect(2f, 322f, 252f, 60f),
                                                  thePivotCenter,
                                                  theSpritePPU_HD,
                                                  theExtrudeEdges,
                                                  theSpriteMeshType);
    }
    /// <summary>
    /// Getters return the stored arrays themselves, not copies, so every caller shares them.
    /// </summary>
    public static Sprite[] GetMarks()
    {
        return itsMarkSprites;
    }
    /// <summary>
    /// Read in GameFieldController.Start; null if this component's Awake has not yet run.
    /// </summary>
    public static Sprite GetCell()
    {
        return itsCellSprite;
    }
    public static Sprite GetPlane()
    {
        return itsPlaneSprite;
    }
    public static Sprite[] GetDigits()
    {
        return itsDigitSprites;
    }
    public static Sprite GetDot()
    {
        return itsDotSprite;
    }
    public static Sprite[] GetButtons()
    {
        return itsButtonSprites;
    }
    public static Sprite[] GetCheckbox()
    {
        return itsCheckboxSprites;
    }
    public static Sprite[] GetToggle()
    {
        return itsToggleSprites;
    }
    public static Sprite[] GetSlider()
    {
        return itsSliderSprites;
    }
    public static Sprite[] GetTab()
    {
        return itsTabSprites;
    }
    public static Sprite GetUiFrame()
    {
        return itsUiFrameSprite;
    }
    public static Sprite GetRecordLabel()
    {
        return itsRecordLabelSprite;
    }
    public static Sprite GetRecordMark()
    {
        return itsRecordMarkSprite;
    }
    public static Sprite GetPrefsLabel()
    {
        return itsPrefsLabelSprite;
    }
    public static Sprite GetAudioLabel()
    {
        return itsAudioLabelSprite;
    }
    public static Sprite GetWinSizeLabel()
    {
        return itsWinSizeLabelSprite;
    }
    public static Sprite GetTitle()
    {
        return itsTitleSprite;
    }
}
