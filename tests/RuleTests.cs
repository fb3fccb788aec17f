/*
 * Checks the rules that the jobs rely on. The maze keeps the goal corner free, and every free cell
 * is reachable: reachable cells plus walls must make all 400. Keys do nothing when they point into
 * a wall or off the field, when they come with "void", or while a settings panel is open. A game
 * whose timer has reached 99.9 leaves no record panel, no Record button and no saved user data
 * file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests : Play
{
    [Fact]
    public void TheMazeLeavesTheCornersFreeAndEveryFreeCellReachable()
    {
        string[] aField = StartGame();
        int aWalls = Enumerable.Range(0, 400).Count(i => IsWall(aField, i % 20, i / 20));

        Assert.False(IsWall(aField, 19, 0));
        Assert.Equal(400, Reach(aField).Count + aWalls);
    }

    [Fact]
    public void KeysDoNothingIntoAWallOffTheFieldUnderVoidOrUnderAPanel()
    {
        Do("wait 1.1", "click PrefsButton", "press Submit", "click PrefsPanel/CloseButton", "press void Submit");
        Assert.StartsWith("mark: hidden", Line(Lines(), "mark:"));

        string[] aField = StartGame();
        string aFree = IsWall(aField, 1, 19) ? "Down" : "Right";
        // Up and Left from 0,19 would leave the field. The free direction is tried only with
        // "void" or behind the open panel, so the mark must stay where it is.
        Do("press Up", "press Left", "press void " + aFree, "click PrefsButton", "press " + aFree, "click PrefsPanel/CloseButton");
        Assert.EndsWith(" at 0,19", Line(Lines(), "mark:"));

        var ((x, y), aKey) = BesideAWall(aField);
        Do(KeysTo(aField, (x, y)));
        Do("press " + aKey);
        Assert.EndsWith($" at {x},{y}", Line(Lines(), "mark:"));
    }


    [Fact]
    public void ATimeOf99Point9EntersNoRecord()
    {
        string[] aField = StartGame();

        // Waiting 100 seconds before walking to the goal lets the timer reach 99.9, the value the
        // test expects.
        Do("wait 100");
        Do(KeysTo(aField, (19, 0)));
        Do("wait 1");

        string[] aLines = Lines();
        Assert.Equal("timer: 99.9", Line(aLines, "timer:"));
        Assert.Equal("panel: none", Line(aLines, "panel:"));
        Assert.Equal("buttons: Quit Help Start Prefs Audio WinSize", Line(aLines, "buttons:"));
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "UserData.bytes")));
    }
}
