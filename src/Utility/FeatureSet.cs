namespace Utility
{
    /// <summary>
    /// The features' descriptions: their ids and the names of their items.
    /// </summary>
    public static class FeatureSet
    {
        /// <summary>
        /// Gets the minimum dimming level 1 to 10V feature.
        /// </summary>
        public static MinDimLevelOneToTenVoltFeature MinDimLevelOneToTenVolt { get; } = new MinDimLevelOneToTenVoltFeature();

        /// <summary>
        /// The minimum dimming level 1 to 10V feature: its item names and, on new-format drivers, where the
        /// enabled state and the curve are kept.
        /// </summary>
        public sealed class MinDimLevelOneToTenVoltFeature : IFeatures
        {
            public string FeatureId => "MinDimLevel1To10V";

            public string ShortName => "Min dim level 1-10V";

            /// <summary>
            /// Item names are the keys of the script's FeatureData, as in OneToTenVoltFeature.
            /// Renaming one changes the key.
            /// </summary>
            public string MinDimLevel => "MinDimLevel";

            public string Enabled => "Enabled";

            public string CurveSelection => "CurveSelection";

            public string DimToOffValues => "DimToOffValues";

            public string EnabledDimToOff => "EnabledDimToOff";

            public string FadeOnTime => "FadeOnTime";

            public string FadeOffTime => "FadeOffTime";

            /// <summary>
            /// Bank for the enabled state and curve, from ek(10). The dim level itself is written
            /// to ek(7).
            /// </summary>
            public int MemoryBank => ConstantTable.ek(10);

            /// <summary>
            /// Addresses inside MemoryBank; the two must not overlap.
            /// </summary>
            public int EnabledMemoryAddress => 11;

            public int CurveSelectionMemoryAddress => 12;

            public int MaxMessageSize => 1;
        }
    }
}
