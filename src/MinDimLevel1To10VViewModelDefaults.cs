/*
 * Builds the lookup tables that map the byte codes used for curve selection and fade time to their
 * display names. Each getter returns a newly filled dictionary, so a caller may change its copy
 * without touching later results. The view model data constructor takes its curve and fade-time
 * lists from here, and uses the lowest and highest fade-time keys as the Min and Max of both fade
 * parameters.
 */
using System.Collections.Generic;

namespace FeatureMinDimLevel1To10V
{
    /// <summary>
    /// Min dim level1 to 10v view model defaults.
    /// </summary>
    public static class MinDimLevel1To10VViewModelDefaults
    {
        /// <summary>
        /// Gets the curve selection defaults.
        /// </summary>
        /// <value>The parameter defaults.</value>
        public static Dictionary<byte, string> CurveSelectionDefaults
        {
            get
            {
                // Entries are set through the indexer rather than Add, so if two table lookups
                // produce the same key, the later name replaces the earlier one instead of
                // throwing.
                Dictionary<byte, string> curves = new Dictionary<byte, string>();
                curves[(byte)ConstantTable.ek(2)] = FeatureMinDimLevel1To10V.Strings.CurvedCurveName;
                curves[(byte)ConstantTable.ek(0)] = FeatureMinDimLevel1To10V.Strings.Linear8VCurveName;
                curves[(byte)ConstantTable.ek(4)] = FeatureMinDimLevel1To10V.Strings.Linear9VCurveName;
                curves[(byte)ConstantTable.ek(5)] = FeatureMinDimLevel1To10V.Strings.LogCurveName;
                curves[(byte)ConstantTable.ek(3)] = FeatureMinDimLevel1To10V.Strings.ReversedLinear9VCurveName;
                curves[(byte)ConstantTable.ek(1)] = FeatureMinDimLevel1To10V.Strings.ReversedLinear5VCurveName;
                return curves;
            }
        }

        /// <summary>
        /// Gets the fade time defaults.
        /// </summary>
        /// <value>The fade time defaults.</value>
        public static Dictionary<byte, string> FadeTimeDefaults
        {
            get
            {
                // The keys of this table bound the fade on and fade off parameters. The validator
                // also checks fade values against a fresh copy of this table.
                Dictionary<byte, string> fadeTimes = new Dictionary<byte, string>();
                fadeTimes[(byte)ConstantTable.ek(2)] = FeatureMinDimLevel1To10V.Strings.FadeTime0Seconds;
                fadeTimes[(byte)ConstantTable.ek(0)] = FeatureMinDimLevel1To10V.Strings.FadeTime1Second;
                fadeTimes[(byte)ConstantTable.ek(4)] = FeatureMinDimLevel1To10V.Strings.FadeTime2Seconds;
                fadeTimes[(byte)ConstantTable.ek(5)] = FeatureMinDimLevel1To10V.Strings.FadeTime5Seconds;
                fadeTimes[(byte)ConstantTable.ek(3)] = FeatureMinDimLevel1To10V.Strings.FadeTime10Seconds;
                return fadeTimes;
            }
        }
    }
}
