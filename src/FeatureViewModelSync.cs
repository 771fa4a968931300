/*
 * Copies a device's minimum-dim-level properties onto its view model and builds the list of curves
 * the user may pick. SyncFeatureProperties checks the model, then runs ApplyDeviceProperties
 * before UpdateSelectableCurves. Both receive the properties cast to IPropertiesMinDimLevel1To10V,
 * which is null when the device object does not implement that interface. Per-version defaults are
 * written first so that values reported by the device can override them. Each Add helper appends
 * one curve only when its device flag is present and true, and the feature version gates the
 * dim-to-off flag and the two reversed curves.
 */
namespace FeatureMinDimLevel1To10V
{
    using FeatureGenerics;
    using FeatureGenerics.ViewModel;
    using DeviceLayerInterface;
    using DeviceLayerInterface.FeatureProperties;
    using System.Collections.Generic;
    using System.Linq;
    
    internal static class FeatureViewModelSync
    {
        /// <summary>
        /// Throws when the model is null or of another type, but a null or foreign properties
        /// object is not an error: the model then keeps its version defaults and gets the fallback
        /// curve list.
        /// </summary>
        internal static void SyncFeatureProperties(
            IDeviceProperties properties,
            FeatureViewModel model)
        {
            if (model == null)
            {
                throw new System.ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            }
            
            // The as-cast yields null for any other view model type, which is turned into an
            // InvalidCastException carrying the feature id.
            var specificModel = model as MinDimLevel1To10VViewModelData;
            if (specificModel == null)
            {
                throw new System.InvalidCastException(string.Format(
                    FeatureGenericStrings.Validator_ViewModelTypeIncorrect,
                    model.FeatureId));
            }

            ApplyDeviceProperties(properties as IPropertiesMinDimLevel1To10V, specificModel);
            UpdateSelectableCurves(properties as IPropertiesMinDimLevel1To10V, specificModel);
        }

        /// <summary>
        /// A nullable device value that is absent leaves the matching model field as it was, so a
        /// device can update only part of the model.
        /// </summary>
        private static void ApplyDeviceProperties(
            IPropertiesMinDimLevel1To10V properties,
            MinDimLevel1To10VViewModelData model)
        {
            // Runs before the null check so version defaults apply even without device properties,
            // and before the device values so those can overwrite HasEnabled and HasDimToOff.
            UpdateGenericPropertiesToSpecificVersion(model);

            if (properties == null)
            {
                return;
            }

            if (properties.MinDimLvl1To10VMin != null)
            {
                // Keeps the device-reported minimum apart from LightLevel, whose Value is also
                // reset to that minimum below.
                model.OriginalMinDimLevel = properties.MinDimLvl1To10VMin.Value;

                //The LightLevel is depends on the model value: therefor the Min will be changed first.
                model.LightLevel.Min = properties.MinDimLvl1To10VMin.Value;
                model.LightLevel.Value = properties.MinDimLvl1To10VMin.Value;
            }

            if (properties.MinDimLvl1To10VMax != null)
            {
                // Max is applied after Min and Value, so it is set on a LightLevel already moved
                // to the device minimum.
                model.LightLevel.Max = properties.MinDimLvl1To10VMax.Value;
            }

            if (properties.MinDimLvl1To10VCurveSelection != null)
            {
                model.HasCurveSelection = properties.MinDimLvl1To10VCurveSelection.Value;
            }

            // Dim-to-off support is read from the device only from feature version ek(1) upward,
            // and older versions keep the value already on the model.
            if (model.FeatureVersion >= ConstantTable.ek(1) && properties.HasDimToOff != null)
            {
                model.HasDimToOff = properties.HasDimToOff.Value;
            }   
            
            if (properties.MinDimLvl1To10VHasEnabled != null)
            {
                model.HasEnabled = properties.MinDimLvl1To10VHasEnabled.Value;    
            }    
        }   

        /// <summary>
        /// Builds a curve-id to display-name map, replaces AvailableCurves with it and resets
        /// CurveSelection rather than keeping the previous choice.
        /// </summary>
        private static void UpdateSelectableCurves(IPropertiesMinDimLevel1To10V properties, MinDimLevel1To10VViewModelData model)
        {
            // Each entry goes in through Dictionary.Add, which throws on a repeated key, so every
            // curve id used here must be distinct.
            var selectableCurves = new Dictionary<byte, string>();
            if (properties != null)
            {
                //Collect selectable curve types
                AddCurved(properties, selectableCurves, (byte)ConstantTable.ek(2));
                AddLinear8V(properties, selectableCurves, (byte)ConstantTable.ek(0));
                AddLinear9V(properties, selectableCurves, (byte)ConstantTable.ek(4));
                AddLogarithmic(properties, selectableCurves, (byte)ConstantTable.ek(5));
                // The reversed 9 V and 0 to 5 V curves are offered only from feature version ek(1)
                // on, the same gate that ApplyDeviceProperties uses for HasDimToOff.
                if (model.FeatureVersion >= ConstantTable.ek(1))
                {
                    AddReversedLinear9V(properties, selectableCurves, (byte)ConstantTable.ek(3));
                    AddReversedLinear5V(properties, selectableCurves, (byte)ConstantTable.ek(1));
                }
            }

            // When the device offers no curve or gave no properties, the full list for the model's
            // version is used instead, so the map is never empty after this block.
            if (selectableCurves.Count == 0)
            {
                selectableCurves.Add((byte)ConstantTable.ek(2), Strings.CurvedCurveName);
                selectableCurves.Add((byte)ConstantTable.ek(0), Strings.Linear8VCurveName);
                selectableCurves.Add((byte)ConstantTable.ek(4), Strings.Linear9VCurveName);
                selectableCurves.Add((byte)ConstantTable.ek(5), Strings.LogCurveName);
                if (model.FeatureVersion >= ConstantTable.ek(1))
                {
                    selectableCurves.Add((byte)ConstantTable.ek(3), Strings.ReversedLinear9VCurveName);
                    selectableCurves.Add((byte)ConstantTable.ek(1), Strings.ReversedLinear5VCurveName);
                }
            }

            // First() cannot throw here because the map holds at least one entry, and the
            // selection becomes the first key it enumerates.
            model.CurveSelection.Value = selectableCurves.First().Key;
            model.AvailableCurves = selectableCurves;
        }

        private static void AddCurved(
            IPropertiesMinDimLevel1To10V properties,
            Dictionary<byte, string> curves,
            byte index)
        {
            var curvedSelectable = properties.MinDimLvl1To10VCurvedSelectable;
            // A missing flag is treated the same as false, so the curve is left out.
            if (curvedSelectable != null && curvedSelectable.Value)
            {
                curves.Add(index, Strings.CurvedCurveName);
            }
        }

        private static void AddLinear8V(
            IPropertiesMinDimLevel1To10V properties,
            Dictionary<byte, string> curves,
            byte index)
        {
            var linear8VSelectable = properties.MinDimLvl1To8VLinearSelectable;
            if (linear8VSelectable != null && linear8VSelectable.Value)
            {
                curves.Add(index, Strings.Linear8VCurveName);
            }
        }

        private static void AddLinear9V(
            IPropertiesMinDimLevel1To10V properties,
            Dictionary<byte, string> curves,
            byte index)
        {
            var linearSelectable = properties.MinDimLvl1To9VLinearSelectable;
            if (linearSelectable != null && linearSelectable.Value)
            {
                curves.Add(index, Strings.Linear9VCurveName);
            }
        }

        private static void AddLogarithmic(
            IPropertiesMinDimLevel1To10V properties,
            Dictionary<byte, string> curves,
            byte index)
        {
            var logarithmicSelectable = properties.MinDimLvl1To8VLogSelectable;
            if (logarithmicSelectable != null && logarithmicSelectable.Value)
            {
                curves.Add(index, Strings.LogCurveName);
            }
        }

        private static void AddReversedLinear9V(
            IPropertiesMinDimLevel1To10V properties,
            Dictionary<byte, string> curves,
            byte index)
        {
            var linearSelectable = properties.MinDimLvl1To9VReversedLinearSelectable;
            if (linearSelectable != null && linearSelectable.Value)
            {
                curves.Add(index, Strings.ReversedLinear9VCurveName);
            }
        }

        private static void AddReversedLinear5V(
            IPropertiesMinDimLevel1To10V properties,
            Dictionary<byte, string> curves,
            byte index)
        {
            var linearSelectable = properties.MinDimLvl0To5VReversedLinearSelectable;
            if (linearSelectable != null && linearSelectable.Value)
            {
                curves.Add(index, Strings.ReversedLinear5VCurveName);
            }
        }

        /// <summary>
        /// Converts DeviceView FeatureModel properties to the generated 
        /// MinDimLevel1To10VViewModelData.
        /// </summary>
        private static void UpdateGenericPropertiesToSpecificVersion(
            MinDimLevel1To10VViewModelData model)
        {
            // In this else-if chain at most one branch runs, setting an enabled flag for version
            // ek(0), ek(4) or ek(5) and above; any other version leaves both flags untouched.
            if (model.FeatureVersion == ConstantTable.ek(0))
            {
                // The flag is taken from whether the table value is nonzero. This branch sets
                // HasEnabled, while the ek(4) branch sets FeatureEnabled instead.
                model.HasEnabled = ConstantTable.ek(2) != 0;
            }
            else if (model.FeatureVersion == ConstantTable.ek(4))
            {
                model.FeatureEnabled = ConstantTable.ek(2) != 0;
            }
            else if (model.FeatureVersion >= ConstantTable.ek(5))
            {
                model.HasEnabled = ConstantTable.ek(0) != 0;
            }

            // Separate from the chain above, version ek(3) also gets HasDimToOff set.
            // ApplyDeviceProperties may then overwrite it when the version is at least ek(1) and
            // the device reports the flag.
            if (model.FeatureVersion == ConstantTable.ek(3))
            {
                model.HasDimToOff = ConstantTable.ek(0) != 0;
            }
        }
    }
}
