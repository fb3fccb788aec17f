using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the scene that player/ lays out with the player's own commands, each test on a fresh data folder.
public abstract class Play : IDisposable
{
    /// <summary>
    /// Up raises y, so y = 0 is the bottom row and 0,19 the top-left start.
    /// </summary>
    static readonly (string, int, int)[] theMoves = { ("Up", 0, 1), ("Right", 1, 0), ("Down", 0, -1), ("Left", -1, 0) };

    protected Play()
    {
        // Each test gets its own data folder before the scene loads, so saved records and settings
        // never carry over. The variable is process-wide, so tests run one at a time.
        Environment.SetEnvironmentVariable("UNITY_DATA_PATH", Path.Combine(Path.GetTempPath(), "maze-test-" + Guid.NewGuid()));
        Scene.Load();
    }

    /// <summary>
    /// This deletes recursively everything the test saved.
    /// </summary>
    public void Dispose() => Directory.Delete(UnityEngine.Host.DataPath, true);

    protected static string Do(params string[] theCommands) => string.Concat(theCommands.Select(Player.Run));

    protected static string[] Lines() => Player.Show().Split('\n');

    protected static string[] StartGame(string theStart = "press Submit")
    {
        Do("wait 1.1", theStart, "wait 1.2");
        // The 20 field rows follow the first shown line, top row (y = 19) first.
        return Lines().Skip(1).Take(20).ToArray();
    }

    // A wall breaks the checkerboard, whose dark cells have x + y even; the mark stands on a free cell.
    protected static bool IsWall(string[] theField, int theX, int theY)
        => theField[19 - theY][theX] is '#' or '.' && (theField[19 - theY][theX] == '#') != ((theX + theY) % 2 == 0);

    // The free cells reachable from the start, each with the cell and key it is reached by.
    protected static Dictionary<(int, int), ((int, int), string)> Reach(string[] theField)
    {
        // The start cell is the only one reached with a null key, and that null ends the walk back
        // in KeysTo.
        var aReached = new Dictionary<(int, int), ((int, int), string)> { [(0, 19)] = ((0, 19), null) };
        var aQueue = new Queue<(int, int)>(aReached.Keys);

        while (aQueue.Count > 0)
        {
            var (x, y) = aQueue.Dequeue();
            foreach (var (aKey, dx, dy) in theMoves)
            {
                var aNext = (x + dx, y + dy);
                // TryAdd fails on a cell already reached, so each cell is queued once.
                if (0 <= aNext.Item1 && aNext.Item1 < 20 && 0 <= aNext.Item2 && aNext.Item2 < 20
                    && !IsWall(theField, aNext.Item1, aNext.Item2) && aReached.TryAdd(aNext, ((x, y), aKey)))
                {
                    aQueue.Enqueue(aNext);
                }
            }
        }
        return aReached;
    }

    protected static string[] KeysTo(string[] theField, (int, int) theCell)
    {
        var aReached = Reach(theField);
        var aKeys = new List<string>();

        // The walk runs back from the target, so keys go in at the front to come out in play
        // order. An unreachable target throws.
        for (var aCell = theCell; aReached[aCell].Item2 != null; aCell = aReached[aCell].Item1)
        {
            aKeys.Insert(0, "press " + aReached[aCell].Item2);
        }
        return aKeys.ToArray();
    }

    // A reachable cell beside a wall, with the key that would step into it.
    protected static ((int, int), string) BesideAWall(string[] theField)
        => Reach(theField).Keys.SelectMany(c => theMoves.Select(m => (c, m.Item1, x: c.Item1 + m.Item2, y: c.Item2 + m.Item3)))
                          .Where(m => 0 <= m.x && m.x < 20 && 0 <= m.y && m.y < 20 && IsWall(theField, m.x, m.y))
                          .Select(m => (m.c, m.Item2)).First();

    /// <summary>
    /// This throws if no line has that prefix.
    /// </summary>
    protected static string Line(string[] theLines, string theStart) => theLines.First(l => l.StartsWith(theStart));
}
