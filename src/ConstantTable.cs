/// <summary>
/// The constants that the feature's code looks up by index.
/// </summary>
internal static class ConstantTable
{
    /// <summary>
    /// Several entries serve unrelated meanings that share one value, so changing a value changes
    /// every use listed beside it. Check all callers before editing an entry.
    /// </summary>
    private static readonly int[] Integers =
    {
        1,   // 0: one; feature version 1; the linear 1-8V curve; fade time 1
        5,   // 1: feature version 5; the reversed linear 0-5V curve; the new format's level address
        0,   // 2: zero; the curved curve; fade time 0
        4,   // 3: feature version 4; the reversed linear 1-9V curve; fade time 4; the enabled bit of the status byte
        2,   // 4: feature version 2; the linear 1-9V curve; fade time 2; the error status
        3,   // 5: feature version 3; the logarithmic curve; fade time 3; the dim-to-off byte count
        100, // 6: the highest level
        201, // 7: the previous format's memory bank
        10,  // 8: the previous format's lowest level
        6,   // 9: the previous format's level address
        202, // 10: the new format's memory bank
        203, // 11: the status memory bank
        8,   // 12: the dim-to-off address, and the status byte's address
        204  // 13: the enabled command's memory bank
    };

    private static readonly double[] Doubles =
    {
        2.54 // 0: the previous format's level scale (100 % is 254)
    };

    /// <summary>
    /// Indexes straight into the table, so an index outside 0 to 13 throws
    /// IndexOutOfRangeException.
    /// </summary>
    internal static int ek(int index)
    {
        return Integers[index];
    }

    internal static double ip(int index)
    {
        return Doubles[index];
    }
}
