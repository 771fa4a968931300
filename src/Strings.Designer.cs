namespace FeatureMinDimLevel1To10V
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Strings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Strings()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager StringResourceManager
        {
            get
            {
                global::System.Resources.ResourceManager temp = resourceMan;
                if ((ReferenceEquals(temp, null)))
                {
                    temp = new global::System.Resources.ResourceManager("FeatureMinDimLevel1To10V.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }

                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo ResourceCulture
        {
            get
            {
                return resourceCulture;
            }

            set
            {
                resourceCulture = value;
            }
        }

        internal static string LocalizedText01
        {
            get
            {
                return StringResourceManager.GetString("AttestedOnDate", resourceCulture);
            }
        }
        
        internal static string LocalizedText02
        {
            get
            {
                return StringResourceManager.GetString("SensorUsed", resourceCulture);
            }
        }
        
        internal static string LocalizedText03
        {
            get
            {
                return StringResourceManager.GetString("SensorUsedUnit1", resourceCulture);
            }
        }
        
        internal static string LocalizedText04
        {
            get
            {
                return StringResourceManager.GetString("SensorUsedUnit2", resourceCulture);
            }
        }
        
        internal static string LocalizedText05
        {
            get
            {
                return StringResourceManager.GetString("SensorUsedUnit3", resourceCulture);
            }
        }
        
        internal static string LocalizedText06
        {
            get
            {
                return StringResourceManager.GetString("SensorUsedUnit4", resourceCulture);
            }
        }
        
        internal static string LocalizedText07
        {
            get
            {
                return StringResourceManager.GetString("SensorUsedUnit5", resourceCulture);
            }
        }
        
        internal static string LocalizedText08
        {
            get
            {
                return StringResourceManager.GetString("SensorUsedUnit6", resourceCulture);
            }
        }
        
        internal static string LocalizedText09
        {
            get
            {
                return StringResourceManager.GetString("ValueAccuracy", resourceCulture);
            }
        }
        
        internal static string LocalizedText10
        {
            get
            {
                return StringResourceManager.GetString("ValueRange", resourceCulture);
            }
        }
        
        internal static string Linear8VCurveName
        {
            get
            {
                return StringResourceManager.GetString("LogarithmicCurveTypeDescription", resourceCulture);
            }
        }
        
        internal static string LogCurveName
        {
            get
            {
                return StringResourceManager.GetString("LogarithmicallyCurveTypeDescription", resourceCulture);
            }
        }
        
        internal static string ReversedLinear9VCurveName
        {
            get
            {
                return StringResourceManager.GetString("ReversedLinearCurveTypeDescription", resourceCulture);
            }
        }
        
        internal static string Linear9VCurveName
        {
            get
            {
                return StringResourceManager.GetString("NonLogarithmicCurveTypeDescription", resourceCulture);
            }
        }
        
        internal static string CurvedCurveName
        {
            get
            {
                return StringResourceManager.GetString("ExponentialCurveTypeDescription", resourceCulture);
            }
        }
        
        internal static string LocalizedText11
        {
            get
            {
                return StringResourceManager.GetString("PeriodReadCycle", resourceCulture);
            }
        }
        
        internal static string LocalizedText12
        {
            get
            {
                return StringResourceManager.GetString("PeriodAttestation", resourceCulture);
            }
        }
        
        internal static string LocalizedText13
        {
            get
            {
                return StringResourceManager.GetString("PeriodInspection", resourceCulture);
            }
        }
        
        internal static string LocalizedText14
        {
            get
            {
                return StringResourceManager.GetString("HasIntegratedLightSource", resourceCulture);
            }
        }
        
        internal static string ReversedLinear5VCurveName
        {
            get
            {
                return StringResourceManager.GetString("UplightingCurveTypeDescription", resourceCulture);
            }
        }
    }
}
