/*
 * Walks each user job through Play's commands and checks the text lines that Player.Show prints.
 * Each test starts from a freshly loaded scene on its own empty data folder. Some tests call
 * Scene.Load again partway through to check that records, colours, volume and window size survive
 * a restart from that same folder.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of ../shared/jobs.md, as a user drives the player.
public class JobTests : Play
{
    [Fact]
    public void OpeningFadesInThenMakesTheButtonsClickable()
    {
        // Before any frame has run, the fader covers the screen.
        Assert.Equal("screen: covered", Line(Lines(), "screen:"));

        Do("wait 0.6");
        string[] aLines = Lines();
        Assert.Equal("screen: clear", Line(aLines, "screen:"));
        // At 0.6 s the fade is done, but no button is clickable yet. By 1.1 s all six are, with
        // Record absent because no record exists.
        Assert.Equal("buttons: ", Line(aLines, "buttons:"));

        Do("wait 0.5");
        aLines = Lines();
        Assert.Equal("buttons: Quit Help Start Prefs Audio WinSize", Line(aLines, "buttons:"));
        Assert.Equal("title: shown, version: 1.0", Line(aLines, "title:"));
    }

    [Fact]
    public void SubmitStartsANewMazeWithTheMarkAtTheStartAndTheTimerRunning()
    {
        Do("wait 1.1", "press Submit");
        string[] aLines = Lines();
        Assert.Equal("buttons: Quit Help Prefs Audio WinSize", Line(aLines, "buttons:"));
        // Submit turns Start off at once, and the mark stays hidden while the maze is built.
        Assert.StartsWith("mark: hidden", Line(aLines, "mark:"));

        Do("wait 1.2");
        aLines = Lines();
        string[] aField = aLines.Skip(1).Take(20).ToArray();
        Assert.Equal("mark: dark #000000, shape 0, at 0,19", Line(aLines, "mark:"));
        Assert.Equal('X', aField[0][0]);
        Assert.Contains(Enumerable.Range(0, 400), i => IsWall(aField, i % 20, i / 20));

        Do("wait 1");
        // The timer prints two digits, a dot and tenths, so one second reads 01.0.
        Assert.Equal("timer: 01.0", Line(Lines(), "timer:"));
    }

    [Fact]
    public void AnArrowKeyMovesTheMarkOneCellAndFlipsItsColour()
    {
        string[] aField = StartGame();
        // From the start corner only the right and lower neighbours lie on the field.
        bool isRightFree = !IsWall(aField, 1, 19);

        Do(isRightFree ? "press Right" : "press Down");

        string[] aLines = Lines();
        Assert.Equal(isRightFree ? "mark: light #FFFFFF, shape 0, at 1,19" : "mark: light #FFFFFF, shape 0, at 0,18", Line(aLines, "mark:"));
        Assert.Equal("sounds: move", Line(aLines, "sounds:"));
    }

    [Fact]
    public void TheGoalStopsTheTimerAndOpensTheRecordWithTheNewRowBlinking()
    {
        string[] aField = StartGame("click StartButton");

        Do(KeysTo(aField, (19, 0)));
        Do("wait 0.3");
        string[] aLines = Lines();
        string aTime = Line(aLines, "timer:");
        // Each step plays "move" before the goal sound, so those entries are stripped before
        // comparing.
        Assert.Equal("sounds: goal", Line(aLines, "sounds:").Replace("move, ", ""));

        Do("wait 1.3");
        aLines = Lines();
        Assert.Equal(aTime, Line(aLines, "timer:"));
        Assert.EndsWith(" <- new (blinking)", Line(aLines, "  1 "));
        Assert.Equal("buttons: Quit Help Record Start Prefs Audio WinSize", Line(aLines, "buttons:"));

        Do("wait 1");
        // Substring(7) drops "timer: " and keeps only the time, e.g. "05.3".
        Assert.Equal("  1 " + aTime.Substring(7) + " <- new", Line(Lines(), "  1 "));
    }

    [Fact]
    public void TheRecordsAreKeptBestFirstAndShownByTheRecordButton()
    {
        Do(KeysTo(StartGame(), (19, 0)));
        Do("wait 1.5", "click RecordPanel/CloseButton", "wait 0.6", "press Submit", "wait 2.2");
        // The second maze is read again from the display before its path is worked out.
        Do(KeysTo(Lines().Skip(1).Take(20).ToArray(), (19, 0)));
        Do("wait 1.5");

        Scene.Load();
        Do("wait 1.1");
        Assert.Equal("buttons: Quit Help Record Start Prefs Audio WinSize", Line(Lines(), "buttons:"));
        Do("click RecordButton", "wait 0.6");
        string[] aRows = Lines().Where(l => l.StartsWith("  ")).ToArray();
        // Compares the four-character times of the first two rows ordinally, so "04.1" sorts
        // before "05.3". Rows 3 to 8 are still empty.
        Assert.True(string.CompareOrdinal(aRows[0], 4, aRows[1], 4, 4) < 0);
        Assert.All(aRows.Skip(2), r => Assert.EndsWith(" --.-", r));

        Do("click RecordPanel/CloseButton", "wait 0.6");
        Assert.Equal("panel: none", Line(Lines(), "panel:"));
    }

    [Fact]
    public void TheHelpTabsTurnItsFourPages()
    {
        Do("wait 1.1", "click HelpButton", "wait 0.6");
        string[] aLines = Lines();
        Assert.StartsWith("panel: Help, page 1 ", Line(aLines, "panel:"));
        Assert.Equal("  tabs clickable: 2 3 4", Line(aLines, "  tabs"));

        Do("click PageButton4");
        // Page 4's tab click works without a wait. Opening the panel needed 0.6 s.
        Assert.Equal("panel: Help, page 4 (image at 513,64 510x480), close clickable", Line(Lines(), "panel:"));

        Do("click HelpPanel/CloseButton", "wait 0.6");
        Assert.Equal("panel: none", Line(Lines(), "panel:"));
    }

    [Fact]
    public void AColourSetRecoloursTheFieldAndTheMarkAndIsKept()
    {
        StartGame();
        Do("click PrefsButton");
        Assert.Equal("  toggle ColorToggle2 \"Forest\": off, clickable", Line(Lines(), "  toggle ColorToggle2"));

        Do("click ColorToggle2");
        string[] aLines = Lines();
        Assert.Equal("field colours: #1A4C1A #B2E699", Line(aLines, "field colours:"));
        Assert.StartsWith("mark: dark #1A4C1A, shape 1,", Line(aLines, "mark:"));
        Assert.Equal("  toggle ColorToggle2 \"Forest\": on, not clickable", Line(aLines, "  toggle ColorToggle2"));
        Do("click PrefsPanel/CloseButton");
        Assert.Equal("panel: none", Line(Lines(), "panel:"));

        Scene.Load();
        Do("wait 0.1");
        Assert.Equal("field colours: #1A4C1A #B2E699", Line(Lines(), "field colours:"));
    }

    [Fact]
    public void TheVolumeSliderPlaysTheTestSoundAndIsKept()
    {
        Do("wait 1.1", "click AudioButton", "slide AudioSlider 300");
        string[] aLines = Lines();
        Assert.StartsWith("  slider 300 (clickable), number 30,", Line(aLines, "  slider"));
        Assert.Equal("sounds: test (loop)", Line(aLines, "sounds:"));

        Do("wait 1");
        aLines = Lines();
        // A second after the slide, the test sound has stopped and the listener volume has been
        // applied.
        Assert.Equal("  slider 300 (clickable), number 30, listener volume 0.030", Line(aLines, "  slider"));
        Assert.Equal("sounds: test stopped", Line(aLines, "sounds:"));

        Scene.Load();
        // Load awakes the settings components at once, so the saved volume holds with no frame
        // run.
        Assert.Equal(0.030f, AudioListener.volume, 3);
    }

    [Fact]
    public void AWindowSizeToggleAppliesItsSizeAndIsKept()
    {
        Do("wait 1.1", "click WinSizeButton", "click SizeToggle2");
        Assert.Equal("  window: 800x600", Line(Lines(), "  window:"));

        Scene.Load();
        Do("wait 1.1", "click WinSizeButton");
        string[] aLines = Lines();
        Assert.Equal("  window: 800x600", Line(aLines, "  window:"));
        Assert.Equal("  toggle SizeToggle2 \"800x600\": on, not clickable", Line(aLines, "  toggle SizeToggle2"));
    }

    [Fact]
    public void QuitTurnsTheButtonsOffFadesOutAndEnds()
    {
        Do("wait 1.1", "click QuitButton");
        Assert.Equal("buttons: ", Line(Lines(), "buttons:"));

        // Do returns the player's output, which here is the end-of-game message.
        Assert.Equal("the game has ended\n", Do("wait 1"));
    }
}
