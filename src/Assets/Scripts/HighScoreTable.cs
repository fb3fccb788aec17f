/// <summary>
/// Keeps a fixed-size list of scores in descending order, remembers where the last accepted score
/// went, and packs the list into bytes at 10 bits per score.
/// </summary>
public class HighScoreTable
{
    int[]   itsScores;
    int     itsUpdateIndex = -1;


    public HighScoreTable(int theSize)
    {
        itsScores = new int[theSize];
    }


    public int this[int theIndex] => itsScores[theIndex];


    public (int, int) GetUpdate() => (itsUpdateIndex, (0 <= itsUpdateIndex) ? itsScores[itsUpdateIndex] : 0);


    public void ClearTable()
    {
        System.Array.Clear(itsScores, 0, itsScores.Length);
        itsUpdateIndex = -1;
    }


    public bool TestScore(int theScore)
    {
        int     aIndex = itsScores.Length;

        // Walks up from the end past every lower score, so a tie goes below the existing score:
        // {50,30,10} given 30 stops at index 2, 10 drops off and the table becomes {50,30,30}. A
        // score not above the last entry is refused.
        while((0 < aIndex) && (itsScores[aIndex - 1] < theScore))
        {
            aIndex --;
        }

        itsUpdateIndex = -1;

        if(aIndex < itsScores.Length)
        {
            System.Array.Copy(itsScores, aIndex, itsScores, aIndex + 1, itsScores.Length - aIndex - 1);
            itsScores[aIndex] = theScore;
            itsUpdateIndex = aIndex;
        }

        return 0 <= itsUpdateIndex;
    }


    public byte[] MakeByteArrey(int theLength)
    {
        byte[]  aByteArrey = new byte[theLength];

        for(int i = 0; i < ScoreCount(theLength); i ++)
        {
            BitArreyUtil.SetInt(aByteArrey, i * 10, 10, itsScores[i]);
        }

        return aByteArrey;
    }


    public void LoadByteArrey(byte[] theByteArrey, int theLength)
    {
        ClearTable();

        for(int i = 0; i < ScoreCount(theLength); i ++)
        {
            itsScores[i] = BitArreyUtil.GetInt(theByteArrey, i * 10, 10);
        }
    }


    /// <summary>
    /// The number of scores that fit in theLength bytes at 10 bits each, capped at the table size:
    /// 8 bytes hold 6.
    /// </summary>
    int     ScoreCount(int theLength) => System.Math.Min(itsScores.Length, theLength * 8 / 10);
}
