/*
 * Holds the ids by which the plug-in's GetScript hands out its five device scripts: one named for
 * writing and four for reading, in the new or the previous format, with or without dim-to-off
 * values.
 */
namespace FeatureMinDimLevel1To10V
{
    /// <summary>
    /// The ids of the feature's device scripts.
    /// </summary>
    public static class FeatureMinDimLevel1To10V_ScriptIds
    {
        public const string FeatureMinDimLevel1To10V_Write = "FeatureMinDimLevel1To10V_Write";

        public const string FeatureMinDimLevel1To10V_ReadNew = "FeatureMinDimLevel1To10V_ReadNew";

        public const string FeatureMinDimLevel1To10V_ReadNewWithDimToOff = "FeatureMinDimLevel1To10V_ReadNewWithDimToOff";

        public const string FeatureMinDimLevel1To10V_ReadPrevious = "FeatureMinDimLevel1To10V_ReadPrevious";

        public const string FeatureMinDimLevel1To10V_ReadPreviousWithDimToOff = "FeatureMinDimLevel1To10V_ReadPreviousWithDimToOff";
    }
}
