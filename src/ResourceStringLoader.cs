/*
 * Maps numeric ids to the feature's texts, some of them item names and three of them level ranges
 * built from ConstantTable: 10..100, 0..100 and 1..100.
 */
using System.Collections.Generic;

/// <summary>
/// The texts that the feature's code looks up by id.
/// </summary>
internal static class ResourceStringLoader
{
    private static readonly Dictionary<int, string> Texts = new Dictionary<int, string>
    {
        { 8279, "minimum dim level" },
        { 8259, ConstantTable.ek(8) + ".." + ConstantTable.ek(6) },
        { 8266, ConstantTable.ek(2) + ".." + ConstantTable.ek(6) },
        { 8283, ConstantTable.ek(0) + ".." + ConstantTable.ek(6) },
        { 8998, "minimum dim level 1-10V model" },
        { 9108, "FadeOnTime" },
        { 9115, "FadeOffTime" },
        { 9159, "LightLevel" },
        { 9163, "CurveSelection" },
        { 9211, "EnabledDimToOff" }
    };

    internal static string LookupString(int id)
    {
        // The indexer throws KeyNotFoundException for an id that is not in the table; there is no
        // fallback text.
        return Texts[id];
    }
}
