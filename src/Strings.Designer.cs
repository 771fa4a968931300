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

        internal static string FadeTime1Second
        {
            get
            {
                return StringResourceManager.GetString("FadeTime1Second", resourceCulture);
            }
        }
        
        internal static string CurveSelectionName
        {
            get
            {
                return StringResourceManager.GetString("CurveSelectionName", resourceCulture);
            }
        }
        
        internal static string FadeTimeNotAvailableMessage
        {
            get
            {
                return StringResourceManager.GetString("FadeTimeNotAvailableMessage", resourceCulture);
            }
        }
        
        internal static string DimToOffName
        {
            get
            {
                return StringResourceManager.GetString("DimToOffName", resourceCulture);
            }
        }
        
        internal static string FadeOffTimeName
        {
            get
            {
                return StringResourceManager.GetString("FadeOffTimeName", resourceCulture);
            }
        }
        
        internal static string FadeOnTimeName
        {
            get
            {
                return StringResourceManager.GetString("FadeOnTimeName", resourceCulture);
            }
        }
        
        internal static string MinDimLevelName
        {
            get
            {
                return StringResourceManager.GetString("MinDimLevelName", resourceCulture);
            }
        }
        
        internal static string CurveNotOfferedMessage
        {
            get
            {
                return StringResourceManager.GetString("CurveNotOfferedMessage", resourceCulture);
            }
        }
        
        internal static string FadeTime5Seconds
        {
            get
            {
                return StringResourceManager.GetString("FadeTime5Seconds", resourceCulture);
            }
        }
        
        internal static string FadeTime2Seconds
        {
            get
            {
                return StringResourceManager.GetString("FadeTime2Seconds", resourceCulture);
            }
        }
        
        internal static string Linear8VCurveName
        {
            get
            {
                return StringResourceManager.GetString("Linear8VCurveName", resourceCulture);
            }
        }
        
        internal static string LogCurveName
        {
            get
            {
                return StringResourceManager.GetString("LogCurveName", resourceCulture);
            }
        }
        
        internal static string ReversedLinear9VCurveName
        {
            get
            {
                return StringResourceManager.GetString("ReversedLinear9VCurveName", resourceCulture);
            }
        }
        
        internal static string Linear9VCurveName
        {
            get
            {
                return StringResourceManager.GetString("Linear9VCurveName", resourceCulture);
            }
        }
        
        internal static string CurvedCurveName
        {
            get
            {
                return StringResourceManager.GetString("CurvedCurveName", resourceCulture);
            }
        }
        
        internal static string FadeTime10Seconds
        {
            get
            {
                return StringResourceManager.GetString("FadeTime10Seconds", resourceCulture);
            }
        }
        
        internal static string UnknownCurveName
        {
            get
            {
                return StringResourceManager.GetString("UnknownCurveName", resourceCulture);
            }
        }
        
        internal static string UnknownFadeTimeName
        {
            get
            {
                return StringResourceManager.GetString("UnknownFadeTimeName", resourceCulture);
            }
        }
        
        internal static string FadeTime0Seconds
        {
            get
            {
                return StringResourceManager.GetString("FadeTime0Seconds", resourceCulture);
            }
        }
        
        internal static string ReversedLinear5VCurveName
        {
            get
            {
                return StringResourceManager.GetString("ReversedLinear5VCurveName", resourceCulture);
            }
        }
    }
}
