/// <summary>
/// Checks a minimum dim level view model after it is edited. It first rejects a null or wrongly
/// typed model. It then sets the light level minimum from the chosen curve before validating the
/// light level, so the range check uses that minimum. Finally it marks curve or fade values that
/// are not offered. Correction runs the same steps, so it changes the light level minimum and
/// parameter statuses but no values.
/// </summary>
internal static class MinDimLevelValidator
{
    private const byte ONE_TO_NINE_VOLT_LINEAR_INDEX = 2;
    private const byte ONE_TO_NINE_VOLT_REVERSED_LINEAR = 4;

    /// <summary>
    /// Validate the specified view model.
    /// </summary>
    /// <param name="viewModel">View model passed into the MinDimLevel1To10V DataModel validation.</param>
    /// <exception cref="T:System.ArgumentException">If view model is null.</exception>
    /// <exception cref="T:System.ArgumentException">If the correct FeatureMinDimLevel1To10VViewModelData model is not passed in.</exception>
    internal static void ValidateViewModel(FeatureGenerics.ViewModel.FeatureViewModel viewModel)
    {
        // Both failure cases throw ArgumentException, even for a null model.
        if (viewModel == null)
            throw new System.ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
        FeatureMinDimLevel1To10V.MinDimLevel1To10VViewModelData dimLevel1To10VviewModelData = viewModel as FeatureMinDimLevel1To10V.MinDimLevel1To10VViewModelData;
        if (dimLevel1To10VviewModelData == null)
            throw new System.ArgumentException(string.Format(
                FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided,
                ResourceStringLoader.LookupString(8998)));
        // This must run before LightLevel.Validate, because it rewrites LightLevel.Min to match
        // the currently selected curve.
        MinDimLevelValidator.ValidateCurveSelection(dimLevel1To10VviewModelData);
        dimLevel1To10VviewModelData.LightLevel.Validate();
        MinDimLevelValidator.ValidateFadeTimes(dimLevel1To10VviewModelData);
    }

    /// <summary>
    /// Corrects the model.
    /// </summary>
    /// <param name="viewModel">View model.</param>
    internal static void CorrectViewModel(FeatureGenerics.ViewModel.FeatureViewModel viewModel)
    {
        // No separate repair exists: correcting a model means validating it again.
        MinDimLevelValidator.ValidateViewModel(viewModel);
    }

    /// <summary>
    /// Validates the model.
    /// </summary>
    /// <param name="model">Model.</param>
    private static void ValidateCurveSelection(FeatureMinDimLevel1To10V.MinDimLevel1To10VViewModelData model)
    {
        // Without curve selection, the light level minimum stays as the constructor or a copy left
        // it.
        if (!model.HasCurveSelection)
            return;
        FeatureGenerics.ViewModel.Parameter<int> lightLevel = model.LightLevel;
        int minimumLevel;
        // One curve code resets the minimum to a fixed table value. Every other code restores the
        // minimum the model records as its original.
        if (model.CurveSelection.Value != ConstantTable.ek(4))
        {
            minimumLevel = model.OriginalMinDimLevel;
        }
        else
        {
            minimumLevel = ConstantTable.ek(2);
        }

        lightLevel.Min = minimumLevel;

        // A curve is flagged when there is no curve table, when the code is not in the table, or
        // when an older feature version picks a code at or above a threshold. A passing curve
        // keeps its existing status.
        if (model.AvailableCurves == null
            || !model.AvailableCurves.ContainsKey(model.CurveSelection.Value)
            || (model.FeatureVersion < ConstantTable.ek(1)
                && model.CurveSelection.Value >= ConstantTable.ek(3)))
        {
            model.CurveSelection.Status = (FeatureGenerics.ViewModel.ParameterStatus)ConstantTable.ek(4);
            model.CurveSelection.StatusMessage = FeatureMinDimLevel1To10V.Strings.CurveNotOfferedMessage;
        }
    }

    /// <summary>
    /// Validates the model.
    /// </summary>
    /// <param name="model">Model.</param>
    private static void ValidateFadeTimes(FeatureMinDimLevel1To10V.MinDimLevel1To10VViewModelData model)
    {
        // Fade times are checked only when the device supports dim-to-off and it is turned on.
        if (!model.HasDimToOff || !model.EnabledDimToOff.Value)
            return;
        // The check uses the default fade table, not the model's AvailableFadeTimes. Each fade
        // value is flagged on its own, so both can be marked.
        if (!FeatureMinDimLevel1To10V.MinDimLevel1To10VViewModelDefaults.FadeTimeDefaults.ContainsKey(model.FadeOnTime.Value))
        {
            model.FadeOnTime.Status = (FeatureGenerics.ViewModel.ParameterStatus)ConstantTable.ek(4);
            model.FadeOnTime.StatusMessage = FeatureMinDimLevel1To10V.Strings.FadeTimeNotAvailableMessage;
        }

        if (!FeatureMinDimLevel1To10V.MinDimLevel1To10VViewModelDefaults.FadeTimeDefaults.ContainsKey(model.FadeOffTime.Value))
        {
            model.FadeOffTime.Status = (FeatureGenerics.ViewModel.ParameterStatus)ConstantTable.ek(4);
            model.FadeOffTime.StatusMessage = FeatureMinDimLevel1To10V.Strings.FadeTimeNotAvailableMessage;
        }
    }
}
