using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;

namespace FeatureMinDimLevel1To10V
{
    /// <summary>
    /// MinDimLevel1To10V view model data.
    /// </summary>
    public class MinDimLevel1To10VViewModelData : FeatureGenerics.ViewModel.FeatureViewModel
    {
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="FeatureMinDimLevel1To10V.MinDimLevel1To10VViewModelData"/> class.
        /// </summary>
        /// <param name="featureId">Feature identifier.</param>
        /// <param name="readableName">Readable name.</param>
        /// <param name="featureVersion">Feature version.</param>
        /// <param name="featureIdExtension">Feature identifier extension.</param>
        public MinDimLevel1To10VViewModelData(
            string featureId,
            string readableName,
            int featureVersion = 1,
            int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The parameter dictionary must exist before the casts below look up entries by key.
            this.InitializeParameterDictionary();
            // Neither the enabled flag nor dim-to-off is offered until FeatureViewModelSync sets
            // them from the version or the device.
            this.HasEnabled = ConstantTable.ek(2) != 0;
            this.HasDimToOff = ConstantTable.ek(2) != 0;
            // Light level runs 0 to 100 percent from 0, curve 0 to 5 from 0, and dim-to-off false
            // to true from false. The fade times then start at 0 for fade on and 4 for fade off.
            this.AvailableCurves = MinDimLevel1To10VViewModelDefaults.CurveSelectionDefaults;
            this.AvailableFadeTimes = MinDimLevel1To10VViewModelDefaults.FadeTimeDefaults;
            ((FeatureGenerics.ViewModel.Parameter<int>)this.Parameters[MinDimLevel1To10VViewModelData.ParameterKeys.LightLevelKey]).
                Min = ConstantTable.ek(2);
            ((FeatureGenerics.ViewModel.Parameter<int>)this.Parameters[MinDimLevel1To10VViewModelData.ParameterKeys.LightLevelKey]).
                Max = ConstantTable.ek(6);
            ((FeatureGenerics.ViewModel.Parameter<int>)this.Parameters[
                MinDimLevel1To10VViewModelData.ParameterKeys.LightLevelKey]).Value = ConstantTable.ek(2);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[
                MinDimLevel1To10VViewModelData.ParameterKeys.CurveSelectionKey]).Min = (byte)ConstantTable.ek(2);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[
                MinDimLevel1To10VViewModelData.ParameterKeys.CurveSelectionKey]).Max = (byte)ConstantTable.ek(1);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[
                MinDimLevel1To10VViewModelData.ParameterKeys.CurveSelectionKey]).Value = (byte)ConstantTable.ek(2);
            ((FeatureGenerics.ViewModel.Parameter<bool>)this.Parameters[
                MinDimLevel1To10VViewModelData.ParameterKeys.EnabledDimToOffKey]).Min = ConstantTable.ek(2) != 0;
            ((FeatureGenerics.ViewModel.Parameter<bool>)this.Parameters[
                MinDimLevel1To10VViewModelData.ParameterKeys.EnabledDimToOffKey]).Max = ConstantTable.ek(0) != 0;
            ((FeatureGenerics.ViewModel.Parameter<bool>)this.Parameters[
                MinDimLevel1To10VViewModelData.ParameterKeys.EnabledDimToOffKey]).Value = ConstantTable.ek(2) != 0;
            // Fade time limits are the lowest and highest keys of the defaults. Min and Max throw
            // if that dictionary is empty.
            Dictionary<byte, string> fadeTimes = MinDimLevel1To10VViewModelDefaults.FadeTimeDefaults;
            byte minimum = fadeTimes.Keys.Min();
            byte maximum = fadeTimes.Keys.Max();
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[
                MinDimLevel1To10VViewModelData.ParameterKeys.FadeOnTimeKey]).Min = minimum;
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[
                MinDimLevel1To10VViewModelData.ParameterKeys.FadeOnTimeKey]).Max = maximum;
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[
                MinDimLevel1To10VViewModelData.ParameterKeys.FadeOnTimeKey]).Value = (byte)ConstantTable.ek(2);
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[
                MinDimLevel1To10VViewModelData.ParameterKeys.FadeOffTimeKey]).Min = minimum;
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[
                MinDimLevel1To10VViewModelData.ParameterKeys.FadeOffTimeKey]).Max = maximum;
            ((FeatureGenerics.ViewModel.Parameter<byte>)this.Parameters[
                MinDimLevel1To10VViewModelData.ParameterKeys.FadeOffTimeKey]).Value = (byte)ConstantTable.ek(3);
            // Both constructors attach the same validator and corrector, so a clone is checked the
            // same way as its source.
            this.ValidateModelDelegate = new FeatureGenerics.Validator.ViewModelValidator.
                ValidateModel(MinDimLevelValidator.ValidateViewModel);
            this.CorrectModelDelegate = new FeatureGenerics.Validator.ViewModelValidator.
                CorrectModel(MinDimLevelValidator.CorrectViewModel);
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="FeatureMinDimLevel1To10V.MinDimLevel1To10VViewModelData"/> class as a copy of the specified model.
        /// </summary>
        /// <param name="model">Minimum dimming level 1 to 10V data model.</param>
        private MinDimLevel1To10VViewModelData(MinDimLevel1To10VViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // Built before base.Copy runs, as in the other constructor.
            this.InitializeParameterDictionary();
            base.Copy(model);
            this.OriginalMinDimLevel = model.OriginalMinDimLevel;
            // New dictionaries are made so a clone's curve and fade lists can change without
            // touching the source.
            this.AvailableCurves = new Dictionary<byte, string>(model.AvailableCurves);
            this.AvailableFadeTimes = new Dictionary<byte, string>(model.AvailableFadeTimes);
            this.HasCurveSelection = model.HasCurveSelection;
            this.HasDimToOff = model.HasDimToOff;
            this.ValidateModelDelegate = new FeatureGenerics.Validator.ViewModelValidator.
                ValidateModel(MinDimLevelValidator.ValidateViewModel);
            this.CorrectModelDelegate = new FeatureGenerics.Validator.ViewModelValidator.
                CorrectModel(MinDimLevelValidator.CorrectViewModel);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this has curve selection.
        /// </summary>
        /// <value><c>true</c> if has curve selection; otherwise, <c>false</c>.</value>
        public bool HasCurveSelection
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the original minimum dim level.
        /// </summary>
        /// <value>The original minimum dim level.</value>
        public int OriginalMinDimLevel
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this has dim to off.
        /// </summary>
        /// <value><c>true</c> if has dim to off; otherwise, <c>false</c>.</value>
        public bool HasDimToOff
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the light level.
        /// </summary>
        /// <value>The light level.</value>
        public FeatureGenerics.ViewModel.Parameter<int> LightLevel
        {
            get
            {
                return (FeatureGenerics.ViewModel.Parameter<int>) this.Parameters[
                        MinDimLevel1To10VViewModelData.ParameterKeys.LightLevelKey];
            }
        }

        /// <summary>
        /// Gets the curve selection.
        /// </summary>
        /// <value>The curve selection.</value>
        public FeatureGenerics.ViewModel.Parameter<byte> CurveSelection
        {
            get
            {
                return (FeatureGenerics.ViewModel.Parameter<byte>) this.Parameters[
                        MinDimLevel1To10VViewModelData.ParameterKeys.CurveSelectionKey];
            }
        }

        /// <summary>
        /// Gets the enabled dim to off.
        /// </summary>
        /// <value>The enabled dim to off.</value>
        public FeatureGenerics.ViewModel.Parameter<bool> EnabledDimToOff
        {
            get
            {
                return (FeatureGenerics.ViewModel.Parameter<bool>) this.Parameters[
                        MinDimLevel1To10VViewModelData.ParameterKeys.EnabledDimToOffKey];
            }
        }

        /// <summary>
        /// Gets the fade on time.
        /// </summary>
        /// <value>The fade on time.</value>
        public FeatureGenerics.ViewModel.Parameter<byte> FadeOnTime
        {
            get
            {
                return (FeatureGenerics.ViewModel.Parameter<byte>) this.Parameters[
                        MinDimLevel1To10VViewModelData.ParameterKeys.FadeOnTimeKey];
            }
        }

        /// <summary>
        /// Gets the fade off time.
        /// </summary>
        /// <value>The fade off time.</value>
        public FeatureGenerics.ViewModel.Parameter<byte> FadeOffTime
        {
            get
            {
                return (FeatureGenerics.ViewModel.Parameter<byte>) this.Parameters[
                        MinDimLevel1To10VViewModelData.ParameterKeys.FadeOffTimeKey];
            }
        }

        /// <summary>
        /// Gets or sets the available curves.
        /// </summary>
        /// <value>The available curves.</value>
        public Dictionary<byte, string> AvailableCurves
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the available fade times.
        /// </summary>
        /// <value>The available fade times.</value>
        public Dictionary<byte, string> AvailableFadeTimes
        {
            get;
            set;
        }

        /// <summary>
        /// Clone this instance.
        /// </summary>
        public override object Clone()
        {
            // Uses the copy constructor rather than Copy, so cloning raises no change event.
            return new MinDimLevel1To10VViewModelData(this);
        }

        /// <summary>
        /// Gets the selected curve.
        /// </summary>
        /// <returns>The selected curve.</returns>
        public string GetSelectedCurve()
        {
            // Returns UnknownCurveName when the selection is not among the curves allowed for this
            // device.
            if (this.AvailableCurves.ContainsKey(this.CurveSelection.Value))
            {
                return this.AvailableCurves[this.CurveSelection.Value];
            }

            return FeatureMinDimLevel1To10V.Strings.UnknownCurveName;
        }

        /// <summary>
        /// Gets the selected fade on time.
        /// </summary>
        /// <returns>The selected fade on time.</returns>
        public string GetSelectedFadeOnTime()
        {
            // Returns UnknownFadeTimeName when the value is not among the available fade times.
            if (this.AvailableFadeTimes.ContainsKey(this.FadeOnTime.Value))
            {
                return this.AvailableFadeTimes[this.FadeOnTime.Value];
            }

            return FeatureMinDimLevel1To10V.Strings.UnknownFadeTimeName;
        }

        /// <summary>
        /// Gets the selected fade off time.
        /// </summary>
        /// <returns>The selected fade off time.</returns>
        public string GetSelectedFadeOffTime()
        {
            // Same rule as GetSelectedFadeOnTime.
            if (this.AvailableFadeTimes.ContainsKey(this.FadeOffTime.Value))
            {
                return this.AvailableFadeTimes[this.FadeOffTime.Value];
            }

            return FeatureMinDimLevel1To10V.Strings.UnknownFadeTimeName;
        }

        /// <summary>
        /// Determines whether this instance with the specified other Feature view model equals to the current Feature
        /// view model from device.
        /// Compares the current values stored in this Feature view model from a device.
        /// </summary>
        /// <param name="other">Feature view model to compare with.</param>
        /// <param name="compareEnable">If set to <c>true</c> compare enable parameter.</param>
        /// <param name="compareConfiguration">If set to <c>true</c> compare configuration.</param>
        /// <returns><c>true</c> if this instance with the specified other Feature view model equals this view model
        /// from device; otherwise, <c>false</c>.</returns>
        public override bool EqualsViewModelFromDevice(
            FeatureGenerics.ViewModel.FeatureViewModel other,
            bool compareEnable,
            bool compareConfiguration)
        {
            // A model of another type never counts as equal.
            MinDimLevel1To10VViewModelData minDimLevel1To10VviewModelData = other as MinDimLevel1To10VViewModelData;
            if (minDimLevel1To10VviewModelData != null)
            {
                return base.EqualsWithParams(minDimLevel1To10VviewModelData, compareEnable, compareConfiguration);
            }

            return ConstantTable.ek(2) != 0;
        }

        /// <summary>
        /// Copies the specified model.
        /// </summary>
        /// <param name="model">Model to copy.</param>
        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);
            // This direct cast throws InvalidCastException for another model type, after base.Copy
            // has already run.
            MinDimLevel1To10VViewModelData minDimLevel1To10VviewModelData = (MinDimLevel1To10VViewModelData)model;
            this.OriginalMinDimLevel = minDimLevel1To10VviewModelData.OriginalMinDimLevel;
            // The dictionaries are copied, not shared, so later edits to either model stay
            // separate.
            this.AvailableCurves = new Dictionary<byte, string>(
                minDimLevel1To10VviewModelData.AvailableCurves);
            this.AvailableFadeTimes = new Dictionary<byte, string>(
                minDimLevel1To10VviewModelData.AvailableFadeTimes);
            this.HasCurveSelection = minDimLevel1To10VviewModelData.HasCurveSelection;
            this.HasDimToOff = minDimLevel1To10VviewModelData.HasDimToOff;
            // The change event is raised once, after every field has been set.
            this.InvokeViewModelChanged(ConstantTable.ek(2) != 0);
        }

        /// <summary>
        /// Initializes the parameter dictionary which is to be overridden by extended features.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Sealed so subclasses cannot change the set that the constructors and getters cast
            // into.
            Dictionary<string, FeatureGenerics.ViewModel.Parameter> parameters = new Dictionary<string,
                FeatureGenerics.ViewModel.Parameter>();
            // The type of each entry must match its getter's cast: int for light level, byte for
            // curve and both fade times, bool for dim-to-off. A mismatch throws
            // InvalidCastException on access.
            parameters.Add(MinDimLevel1To10VViewModelData.ParameterKeys.LightLevelKey, new FeatureGenerics.ViewModel.Parameter<int>(
                MinDimLevel1To10VViewModelData.ParameterKeys.LightLevelKey,
                FeatureMinDimLevel1To10V.Strings.MinDimLevelName) {Unit = FeatureGenerics.FeatureGenericStrings.
                ViewModel_Percentage});
            parameters.Add(MinDimLevel1To10VViewModelData.ParameterKeys.CurveSelectionKey, new FeatureGenerics.ViewModel.Parameter<byte>(
                MinDimLevel1To10VViewModelData.ParameterKeys.CurveSelectionKey,
                FeatureMinDimLevel1To10V.Strings.CurveSelectionName));
            parameters.Add(MinDimLevel1To10VViewModelData.ParameterKeys.EnabledDimToOffKey, new FeatureGenerics.ViewModel.Parameter<bool>(
                MinDimLevel1To10VViewModelData.ParameterKeys.EnabledDimToOffKey,
                FeatureMinDimLevel1To10V.Strings.DimToOffName));
            parameters.Add(MinDimLevel1To10VViewModelData.ParameterKeys.FadeOnTimeKey, new FeatureGenerics.ViewModel.Parameter<byte>(
                MinDimLevel1To10VViewModelData.ParameterKeys.FadeOnTimeKey,
                FeatureMinDimLevel1To10V.Strings.FadeOnTimeName));
            parameters.Add(MinDimLevel1To10VViewModelData.ParameterKeys.FadeOffTimeKey, new FeatureGenerics.ViewModel.Parameter<byte>(
                MinDimLevel1To10VViewModelData.ParameterKeys.FadeOffTimeKey,
                FeatureMinDimLevel1To10V.Strings.FadeOffTimeName));
            // Replaces the whole dictionary, dropping any earlier parameter objects.
            this.Parameters = parameters;
        }

        /// <summary>
        /// The keys are resource strings looked up on every access. They must all differ, or
        /// InitializeParameterDictionary throws on Add.
        /// </summary>
        private static class ParameterKeys
        {
            /// <summary>
            /// Lighting Level key.
            /// </summary>
            public static string LightLevelKey
            {
                get
                {
                    return ResourceStringLoader.LookupString(9159);
                }
            }

            /// <summary>
            /// Curve Selection key.
            /// </summary>
            public static string CurveSelectionKey
            {
                get
                {
                    return ResourceStringLoader.LookupString(9163);
                }
            }

            /// <summary>
            /// Enabled Dim to Off key.
            /// </summary>
            public static string EnabledDimToOffKey
            {
                get
                {
                    return ResourceStringLoader.LookupString(9211);
                }
            }

            /// <summary>
            /// Fade On Time key.
            /// </summary>
            public static string FadeOnTimeKey
            {
                get
                {
                    return ResourceStringLoader.LookupString(9108);
                }
            }

            /// <summary>
            /// Fade Off Time key.
            /// </summary>
            public static string FadeOffTimeKey
            {
                get
                {
                    return ResourceStringLoader.LookupString(9115);
                }
            }
        }
    }
}
