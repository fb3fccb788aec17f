/// <summary>
/// Reads and writes single bits and unsigned bit fields in a byte array. Bit n is addressed as byte
/// n / 8, masked by entry n % 8 of the tables. Positions past the end of the array are skipped on
/// write and read as false.
/// </summary>
public static class BitArreyUtil
{
    static readonly byte[]  theBitTableP = new byte[]{0x01, 0x02, 0x04, 0x08, 0x10, 0x20, 0x40, 0x80};
    static readonly byte[]  theBitTableN = new byte[]{0xfe, 0xfd, 0xfb, 0xf7, 0xef, 0xdf, 0xbf, 0x7f};


    public static void SetBit(byte[] theByteArrey, int thePosition, bool theValue)
    {
        int   aIndex, aMark;

        aIndex = thePosition / 8;
        aMark = thePosition % 8;

        if(aIndex < theByteArrey.Length)
        {
            if(theValue)
            {
                theByteArrey[aIndex] |= theBitTableP[aMark];
            }
            else
            {
                theByteArrey[aIndex] &= theBitTableN[aMark];
            }
        }
    }


    public static bool GetBit(byte[] theByteArrey, int thePosition)
    {
        bool    aValue = false;

        int     aIndex, aMask;

        aIndex = thePosition / 8;
        aMask = thePosition % 8;

        if(aIndex < theByteArrey.Length)
        {
            aValue = 0 < (theByteArrey[aIndex] & theBitTableP[aMask]);
        }

        return aValue;
    }


    public static void SetInt(byte[] theByteArrey, int thePosition, int theLength, int theValue)
    {
        int     aMark = thePosition + theLength - 1;
        int     aValue = theValue;

        for(int i = 0; i< theLength; i ++)
        {
            // Writes the lowest bit of the value at the last position and steps backward, so the
            // field is stored most significant bit first: value 6 at position 3 with length 4 sets
            // positions 3 to 6 to 0,1,1,0.
            SetBit(theByteArrey, aMark - i, 0 < aValue % 2);

            aValue /= 2;
        }
    }


    public static int GetInt(byte[] theByteArrey, int thePosition, int theLength)
    {
        int     aValue = 0;

        for(int i = 0; i < theLength; i ++)
        {
            // Shifts the total left before adding each bit, which matches SetInt's order, so
            // 0,1,1,0 reads back as 6. Bits beyond theLength are lost: writing 6 with length 2
            // reads back as 2.
            aValue *= 2;

            if(GetBit(theByteArrey, thePosition + i))
            {
                aValue ++;
            }
        }

        return aValue;
    }
}
