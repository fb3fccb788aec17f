// The start: lays out the scene, runs its frames from typed commands and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Each name is looked up as NAME + "Button" under the main panel, and show prints them in this
    /// order.
    /// </summary>
    static readonly string[] theMainButtons = { "Quit", "Help", "Record", "Start", "Prefs", "Audio", "WinSize" };
    /// <summary>
    /// The only names press accepts; Run checks every word against this list before anything
    /// reaches Host.
    /// </summary>
    static readonly string[] theInputButtons = { "Up", "Right", "Down", "Left", "Submit", "void" };

    public static void Main()
    {
        Scene.Load();
        Console.WriteLine("Maze: type show, press NAME..., click NAME, slide NAME VALUE, wait SECONDS.");

        string aLine;
        // IsQuit is checked before each read, so a command that ends the game stops the loop
        // without waiting for another line; end of input also stops it.
        while (!Host.IsQuit && (aLine = Console.ReadLine()) != null)
        {
            Console.Write(Run(aLine));
        }
    }

    // One command; the answer is what it prints.
    public static string Run(string theLine)
    {
        // Runs of spaces collapse, so a blank line gives no words and a null command, which Run
        // answers with an empty string.
        string[] aWords = theLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string aCommand = aWords.FirstOrDefault();

        // Each command needs its exact word count, so a line such as "show all" falls through to
        // the unknown-command answer.
        if (aCommand == "show" && aWords.Length == 1)
        {
            return Show();
        }
        if (aCommand == "press" && 1 < aWords.Length)
        {
            // Every name is checked first, so "press Up Jump" reports Jump and presses nothing.
            string aWrong = aWords.Skip(1).FirstOrDefault(w => !theInputButtons.Contains(w));
            if (aWrong != null)
            {
                return "no input button " + aWrong + "\n";
            }
            // The named buttons all go down in one frame, and then Pause lets 0.1 s more pass.
            Host.Press(aWords.Skip(1).ToArray());
            return Pause();
        }
        if (aCommand == "click" && aWords.Length == 2)
        {
            Selectable aControl = Control<Selectable>(aWords[1], out string aError);
            // On a lookup error nothing is clicked and no time passes; a control that can't take
            // the click still gets the Pause, so time moves as for a real click.
            return aError ?? (Host.Click(aControl) ? Pause() : Pause() + aWords[1] + " is not clickable\n");
        }
        // The value is read with the invariant culture, so the decimal separator is a dot; an
        // unparsable value makes the whole line an unknown command.
        if (aCommand == "slide" && aWords.Length == 3 && float.TryParse(aWords[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float aValue))
        {
            Slider aSlider = Control<Slider>(aWords[1], out string aError);
            return aError ?? (Host.Slide(aSlider, aValue) ? Pause() : Pause() + aWords[1] + " is not movable\n");
        }
        if (aCommand == "wait" && aWords.Length == 2 && float.TryParse(aWords[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float aSeconds))
        {
            // Host.Wait turns seconds into whole frames of 1/64 s, so "wait 1" runs 64 frames and
            // "wait 0.1" runs 6 (6.4 rounded).
            Host.Wait(aSeconds);
            return Ended();
        }
        return aCommand == null ? "" : "unknown command: " + theLine + "\n";
    }

    static string Pause()
    {
        Host.Wait(0.1f);
        return Ended();
    }

    static string Ended() => Host.IsQuit ? "the game has ended\n" : "";

    // The active control whose name, or path end, is the given one.
    static T Control<T>(string theName, out string theError) where T : Selectable
    {
        // A leading slash is added before the match, so a name must equal whole path steps:
        // "CloseButton" matches "A/B/CloseButton" but not "MyCloseButton", and
        // "HelpPanel/CloseButton" singles out one of several close buttons.
        T[] aFound = UnityEngine.Object.FindObjectsOfType<T>().Where(c => ("/" + PathOf(c.transform)).EndsWith("/" + theName)).ToArray();

        // Zero or several matches give an error and the caller skips the action; the returned
        // control is then the first match or null.
        theError = aFound.Length == 1 ? null : (aFound.Length == 0 ? "no active control " : "more than one control ") + theName + "\n";
        return aFound.FirstOrDefault();
    }

    static string PathOf(Transform theTransform) => theTransform.parent == null ? theTransform.name : PathOf(theTransform.parent) + "/" + theTransform.name;

    public static string Show()
    {
        StringBuilder aText = new StringBuilder();
        SpriteRenderer aMark = Scene.Field.transform.Find("GameMark").GetComponent<SpriteRenderer>();
        Vector3 aMarkAt = aMark.transform.localPosition;
        Image aFader = Scene.Fader.GetComponent<Image>();

        SortedSet<string> aColors = new SortedSet<string>();

        aText.AppendLine("field:");
        // Rows run from y 19 down to 0, so the top of the printout is the top of the field.
        for (int y = 19; 0 <= y; y--)
        {
            for (int x = 0; x < 20; x++)
            {
                // The mark prints only when its local position equals the cell's integer
                // coordinates exactly; a mark between cells is drawn nowhere.
                bool isMark = aMark.enabled && aMarkAt.x == x && aMarkAt.y == y;
                // Cells are found by two-digit names, e.g. x 3, y 12 gives GameCell_03_12; a
                // missing cell prints as a space.
                SpriteRenderer aCell = Scene.Field.transform.Find("GameCell_" + x.ToString("D2") + "_" + y.ToString("D2"))?.GetComponent<SpriteRenderer>();
                if (aCell != null)
                {
                    aColors.Add(Hex(aCell.color));
                }
                // The mark wins over the cell: X or O for a dark or light mark, otherwise # or .
                // for a dark or light cell.
                aText.Append(isMark ? (Dark(aMark.color) ? 'X' : 'O') : aCell == null ? ' ' : Dark(aCell.color) ? '#' : '.');
            }
            aText.AppendLine();
        }
        aText.AppendLine("field colours: " + string.Join(" ", aColors));
        // The shape is the sprite's index among the game's mark sprites, -1 if it is none of them.
        aText.AppendLine(aMark.enabled
            ? $"mark: {(Dark(aMark.color) ? "dark" : "light")} {Hex(aMark.color)}, shape {Array.IndexOf(GameSpriteProvider.GetMarks(), aMark.sprite)}, at {aMarkAt.x},{aMarkAt.y}"
            : $"mark: hidden, shape {Array.IndexOf(GameSpriteProvider.GetMarks(), aMark.sprite)}");
        aText.AppendLine("timer: " + Reading(Scene.MainPanel.transform.Find("TimerDisplay").GetComponent<NumberDisplay>()));
        // Only an alpha of exactly 0 or 1 counts as clear or covered; a disabled fader reads clear
        // whatever its alpha.
        aText.AppendLine("screen: " + (!aFader.enabled || aFader.color.a == 0 ? "clear" : aFader.color.a == 1 ? "covered" : "fading"));
        aText.AppendLine("buttons: " + string.Join(" ", theMainButtons.Where(b => Clickable(Scene.MainPanel.transform.Find(b + "Button")))));
        aText.AppendLine($"title: {(Scene.MainPanel.transform.Find("GameTitle").GetComponent<Image>().sprite != null ? "shown" : "none")}, version: {Scene.MainPanel.transform.Find("VersionText").GetComponent<Text>().text}");
        aText.Append(Panel());
        aText.AppendLine("sounds: " + string.Join(", ", Host.Sounds));
        // Clearing here means the next show lists only sounds played since this one.
        Host.Sounds.Clear();
        return aText.ToString();
    }

    static string Panel()
    {
        StringBuilder aText = new StringBuilder();

        if (Scene.HelpPanel.activeInHierarchy)
        {
            // The page comes from the 512-pixel quadrant the sprite's rect starts in: x 512, y 0
            // gives 2 + 2 = page 4, and x 0, y 512 gives page 1.
            Rect aPage = Scene.HelpPanel.transform.Find("HelpContent").GetComponent<Image>().sprite.rect;
            aText.AppendLine($"panel: Help, page {(aPage.x < 512 ? 1 : 2) + (aPage.y < 512 ? 2 : 0)} (image at {aPage.x},{aPage.y} {aPage.width}x{aPage.height}), close {Clickability(Scene.HelpPanel.transform.Find("CloseButton"))}");
            aText.AppendLine("  tabs clickable: " + string.Join(" ", Enumerable.Range(1, 4).Where(i => Clickable(Scene.HelpPanel.transform.Find("PageButton" + i)))));
        }
        else if (Scene.RecordPanel.activeInHierarchy)
        {
            Transform aMark = Scene.RecordPanel.transform.Find("RecordMark");
            aText.AppendLine($"panel: Record, close {Clickability(Scene.RecordPanel.transform.Find("CloseButton"))}");
            for (int i = 0; i < 8; i++)
            {
                NumberDisplay aRow = Scene.RecordPanel.transform.Find("RecordDisplay" + (i + 1)).GetComponent<NumberDisplay>();
                // A row is marked new when the mark, active itself, sits at the same local height
                // as that row.
                bool isMarked = aMark.gameObject.activeSelf && aMark.localPosition.y == aRow.transform.localPosition.y;
                aText.AppendLine($"  {i + 1} {Reading(aRow)}{(isMarked ? " <- new" : "")}{(Host.IsRunning(aRow) ? " (blinking)" : "")}");
            }
        }
        else if (Scene.SettingPanel.activeInHierarchy)
        {
            foreach (Transform aPanel in new[] { "PrefsPanel", "AudioPanel", "WinSizePanel" }.Select(n => Scene.SettingPanel.transform.Find(n)).Where(p => p.gameObject.activeSelf))
            {
                aText.AppendLine($"panel: {aPanel.name.Replace("Panel", "")}, close {Clickability(aPanel.Find("CloseButton"))}");
                foreach (Toggle aToggle in aPanel.GetComponentsInChildren<Toggle>(true))
                {
                    aText.AppendLine($"  toggle {aToggle.name} \"{aToggle.transform.Find("Label").GetComponent<Text>().text}\": {(aToggle.isOn ? "on" : "off")}, {Clickability(aToggle.transform)}");
                }
            }
            // The slider is printed only while it is active in the hierarchy, which needs the
            // audio sub-panel open.
            Slider aSlider = Scene.SettingPanel.transform.Find("AudioPanel/AudioSlider").GetComponent<Slider>();
            AudioSource aLoop = Scene.Setting.GetComponent<AudioSource>();
            if (aSlider.gameObject.activeInHierarchy)
            {
                aText.AppendLine($"  slider {aSlider.value} ({Clickability(aSlider.transform)}), number {Scene.SettingPanel.transform.Find("AudioPanel/AudioValue").GetComponent<Text>().text}, listener volume {AudioListener.volume:0.000}");
                aText.AppendLine("  test sound: " + (aLoop.isPlaying ? $"playing at {aLoop.volume:0.00}" : "stopped"));
            }
            if (Scene.SettingPanel.transform.Find("WinSizePanel").gameObject.activeSelf)
            {
                aText.AppendLine($"  window: {UnityEngine.Screen.width}x{UnityEngine.Screen.height}");
            }
        }
        else
        {
            aText.AppendLine("panel: none");
        }
        return aText.ToString();
    }

    // Three digits with the dot before the last; a hidden digit is a blank.
    static string Reading(NumberDisplay theDisplay)
    {
        // Sprite index 0 to 9 reads as that digit and index 10 as a dash; a disabled image reads
        // as a space.
        IEnumerable<char> aDigits = theDisplay.itsDigitImages.Select(d => !d.enabled ? ' ' : "0123456789-"[Array.IndexOf(GameSpriteProvider.GetDigits(), d.sprite)]);
        string aText = new string(aDigits.ToArray());

        // Digits 1, 2, 3 read "12.3"; three images reset to sprite 10 read "--.-".
        return aText.Substring(0, 2) + "." + aText.Substring(2);
    }

    /// <summary>
    /// Alpha is left out; each channel is scaled to 0-255 and rounded, so red 1, green 0, blue 0.2
    /// gives #FF0033.
    /// </summary>
    static string Hex(Color theColor) => "#" + string.Concat(new[] { theColor.r, theColor.g, theColor.b }.Select(c => Mathf.RoundToInt(c * 255).ToString("X2")));

    /// <summary>
    /// Brightness by the usual luma weights: pure red scores 0.299 and is dark, pure green 0.587
    /// and is light.
    /// </summary>
    static bool Dark(Color theColor) => theColor.r * 0.299f + theColor.g * 0.587f + theColor.b * 0.114f < 0.5f;

    static bool Clickable(Transform theControl) => theControl.gameObject.activeInHierarchy && theControl.GetComponent<Selectable>().interactable;

    static string Clickability(Transform theControl) => Clickable(theControl) ? "clickable" : "not clickable";
}
