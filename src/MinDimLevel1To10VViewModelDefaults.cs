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
                Dictionary<byte, string> dictionary1 = new Dictionary<byte, string>();
                dictionary1[(byte)ConstantTable.ek(2)] = FeatureMinDimLevel1To10V.Strings.CurvedCurveName;
                dictionary1[(byte)ConstantTable.ek(0)] = FeatureMinDimLevel1To10V.Strings.Linear8VCurveName;
                dictionary1[(byte)ConstantTable.ek(4)] = FeatureMinDimLevel1To10V.Strings.Linear9VCurveName;
                dictionary1[(byte)ConstantTable.ek(5)] = FeatureMinDimLevel1To10V.Strings.LogCurveName;
                dictionary1[(byte)ConstantTable.ek(3)] = FeatureMinDimLevel1To10V.Strings.ReversedLinear9VCurveName;
                dictionary1[(byte)ConstantTable.ek(1)] = FeatureMinDimLevel1To10V.Strings.ReversedLinear5VCurveName;
                return dictionary1;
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
                Dictionary<byte, string> dictionary1 = new Dictionary<byte, string>();
                dictionary1[(byte)ConstantTable.ek(2)] = FeatureMinDimLevel1To10V.Strings.FadeTime0Seconds;
                dictionary1[(byte)ConstantTable.ek(0)] = FeatureMinDimLevel1To10V.Strings.FadeTime1Second;
                dictionary1[(byte)ConstantTable.ek(4)] = FeatureMinDimLevel1To10V.Strings.FadeTime2Seconds;
                dictionary1[(byte)ConstantTable.ek(5)] = FeatureMinDimLevel1To10V.Strings.FadeTime5Seconds;
                dictionary1[(byte)ConstantTable.ek(3)] = FeatureMinDimLevel1To10V.Strings.FadeTime10Seconds;
                return dictionary1;
            }
        }
    }
}
