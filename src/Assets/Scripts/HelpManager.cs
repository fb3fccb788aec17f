/*
 * Shows a four-page help panel behind a fade. Awake gives the panel its sprites and registers
 * PageMove with the UiTabButton. The page images are cut from itsAlphaTexture only on the first
 * OpenHelp, after the screen has faded out. Opening and closing each chain FadeOut, a panel toggle
 * and FadeIn through callbacks. The close button is enabled only when the fade-in has finished.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HelpManager : MonoBehaviour
{
    public Texture2D    itsAlphaTexture;

    public UiButtonSwitcher itsCloseButton;

    readonly float  itsFadeTime = 0.25f;
    readonly Color  itsFadeColor = new Color(136.0f / 255.0f, 136.0f / 255.0f, 136.0f / 255.0f, 1.0f);

    GameObject  itsPanel;

    Image       itsContent;
    Sprite[]    itsHelpContents;

    int         itsCurrentPage;

    void    Awake()
    {
        Transform   aPanel = transform.Find("HelpPanel");

        itsPanel = aPanel.gameObject;

        aPanel.GetComponent<Image>().sprite = GameSpriteProvider.GetPlane();
        aPanel.Find("HelpFrame").GetComponent<Image>().sprite = GameSpriteProvider.GetUiFrame();

        UiSpriteUtil.SetupButtonS(aPanel.Find("PageButton1"), GameSpriteProvider.GetTab(), 0);
        UiSpriteUtil.SetupButtonS(aPanel.Find("PageButton2"), GameSpriteProvider.GetTab(), 0);
        UiSpriteUtil.SetupButtonS(aPanel.Find("PageButton3"), GameSpriteProvider.GetTab(), 0);
        UiSpriteUtil.SetupButtonS(aPanel.Find("PageButton4"), GameSpriteProvider.GetTab(), 0);
        UiSpriteUtil.SetupButtonS(aPanel.Find("CloseButton"), GameSpriteProvider.GetButtons(), 28);

        itsContent = aPanel.Find("HelpContent").GetComponent<Image>();

        GetComponent<UiTabButton>().SetDelegate(PageMove);
    }


    void    PageMove(int thePage)
    {
        // The page is recorded even before the sprites exist, so MakeSprites can show the page
        // chosen last.
        itsCurrentPage = thePage;

        if(itsHelpContents != null)
        {
            itsContent.sprite = itsHelpContents[thePage];
        }
    }


    void    MakeSprites()
    {
        Texture2D   aTexture;

        Vector2 aPivot;
        float   aUnit;
        SpriteMeshType  aMesh;
        
        int     aPage;
        Rect    aRect;

        itsHelpContents = new Sprite[4];

        aPivot = new Vector2(0.5f, 0.5f);
        aUnit = 100.0f;
        aMesh = SpriteMeshType.FullRect;

        aTexture = AlphaTextureUtil.MakeWhiteTexture(itsAlphaTexture);

        for(int aColumn = 0; aColumn < 2; aColumn ++)
        {
            for(int aRow = 0; aRow < 2; aRow ++)
            {
                // Pages are numbered across, then down: row 0 holds pages 0 and 1, and row 1 holds
                // pages 2 and 3.
                aPage = aRow * 2 + aColumn;

                // Rect y counts up from the bottom of the texture, so row 0 is the upper half.
                // Page 1 is Rect(513, 544, 510, 480) and page 2 is Rect(1, 64, 510, 480). The
                // texture must therefore be at least 1023 pixels wide and 1024 tall.
                aRect = new Rect(aColumn * 512 + 1, 544 - aRow * 480, 510, 480);
                itsHelpContents[aPage] = Sprite.Create(aTexture, aRect, aPivot, aUnit, 0, aMesh);
            }
        }

        itsContent.sprite = itsHelpContents[itsCurrentPage];


        Transform   aPanel = transform.Find("HelpPanel");

        // The four tab labels are cut from a strip along the bottom of the texture, each 120 by 60
        // pixels and 128 pixels apart.
        aRect = new Rect(4.0f, 2.0f, 120.0f, 60.0f);
        aPanel.Find("PageLabel1").GetComponent<Image>().sprite = Sprite.Create(aTexture, aRect, aPivot, aUnit, 0, aMesh);

        aRect = new Rect(132.0f, 2.0f, 120.0f, 60.0f);
        aPanel.Find("PageLabel2").GetComponent<Image>().sprite = Sprite.Create(aTexture, aRect, aPivot, aUnit, 0, aMesh);

        aRect = new Rect(260.0f, 2.0f, 120.0f, 60.0f);
        aPanel.Find("PageLabel3").GetComponent<Image>().sprite = Sprite.Create(aTexture, aRect, aPivot, aUnit, 0, aMesh);

        aRect = new Rect(388.0f, 2.0f, 120.0f, 60.0f);
        aPanel.Find("PageLabel4").GetComponent<Image>().sprite = Sprite.Create(aTexture, aRect, aPivot, aUnit, 0, aMesh);
    }


// Public Action Control ---

    public void OpenHelp()
    {
        GlobalFader.FadeOut(itsFadeTime, itsFadeColor, OpenHelp1);
    }


    void    OpenHelp1()
    {
        if(itsHelpContents == null)
        {
            MakeSprites();
        }

        itsPanel.SetActive(true);

        GlobalFader.FadeIn(itsFadeTime, OpenHelp2);
    }


    void    OpenHelp2()
    {
        itsCloseButton.SetInteractable(true);
    }


    public void CloseHelp()
    {
        // Disabled first, so the button cannot be pressed again while the fade runs.
        itsCloseButton.SetInteractable(false);
        GlobalFader.FadeOut(itsFadeTime, itsFadeColor, CloseHelp1);
    }


    void    CloseHelp1()
    {
        itsPanel.SetActive(false);
        GlobalFader.FadeIn(itsFadeTime);
    }
}
