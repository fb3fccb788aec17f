/*
 * Checks an eight-slot high-score table. Table clears a fresh table and feeds it scores through
 * TestScore, and Scores reads all eight slots back through the indexer. A new score takes the rank
 * after any equal ones: 500 into 700, 500, 300 lands at index 2. GetUpdate().Item1 reports that
 * rank, or -1 when a full table refuses a score no higher than its lowest. The last test packs the
 * table into ten bytes and checks that another table reads back the same scores.
 */
using Xunit;

public class HighScoreTableTests
{
    static HighScoreTable Table(params int[] theScores)
    {
        HighScoreTable aTable = new HighScoreTable(8);

        aTable.ClearTable();
        foreach (int aScore in theScores)
        {
            aTable.TestScore(aScore);
        }
        return aTable;
    }

    static int[] Scores(HighScoreTable theTable)
    {
        int[] aScores = new int[8];

        for (int i = 0; i < 8; i++)
        {
            aScores[i] = theTable[i];
        }
        return aScores;
    }

    [Fact]
    public void AScoreEntersAtItsRankAfterEqualOnesAndMovesTheLowerDown()
    {
        HighScoreTable aTable = Table(500, 300, 700);

        Assert.True(aTable.TestScore(500));
        Assert.Equal(2, aTable.GetUpdate().Item1);
        Assert.Equal(new[] { 700, 500, 500, 300, 0, 0, 0, 0 }, Scores(aTable));
    }

    [Fact]
    public void AFullTableRefusesAScoreNotAboveItsLowest()
    {
        HighScoreTable aTable = Table(900, 800, 700, 600, 500, 400, 300, 200);

        Assert.False(aTable.TestScore(200));
        Assert.Equal(-1, aTable.GetUpdate().Item1);
        Assert.True(aTable.TestScore(201));
        Assert.Equal(new[] { 900, 800, 700, 600, 500, 400, 300, 201 }, Scores(aTable));
    }

    [Fact]
    public void TheTablePacksIntoTenBytesAndReadsBack()
    {
        HighScoreTable aTable = Table(1000, 1, 513, 999, 2, 3, 4, 5);
        byte[] aBytes = aTable.MakeByteArrey(10);
        HighScoreTable aRead = new HighScoreTable(8);

        aRead.LoadByteArrey(aBytes, 10);

        Assert.Equal(10, aBytes.Length);
        Assert.Equal(Scores(aTable), Scores(aRead));
    }
}
