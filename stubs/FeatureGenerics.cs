// Stand-in for the host library FeatureGenerics: the generic texts that the plug-in formats,
// and the validator delegates of a view model.
namespace FeatureGenerics
{
    public static class FeatureGenericStrings
    {
        public const string Script_FeatureValueNotWithinRange = "The {0} is not within the range {1}.";

        public const string Validator_ViewModelIsNull = "The view model is null.";

        public const string Validator_ViewModelTypeIncorrect = "The view model of feature {0} is not of the expected type.";

        public const string Validator_IncorrectModelProvided = "The model provided is not a {0}.";

        public const string ViewModel_Percentage = "%";

        public const string DataHandler_Error_FeatureDataIsInvalid = "The settings of feature {0} are not valid and cannot be saved.";

        public const string DataHandler_Error_LoadedDataIsNotValid = "The loaded data of feature {0} is not valid.";

        public const string DataHandler_Error_UnsupportedDataVersion = "Feature {0} does not support data version {1}.";

        public const string DataHandler_Error_WhileLoadingFeatureValues = "An error occurred while loading the values of feature {0}.";
    }
}

namespace FeatureGenerics.Validator
{
    public static class ViewModelValidator
    {
        public delegate void ValidateModel(FeatureGenerics.ViewModel.FeatureViewModel viewModel);

        public delegate void CorrectModel(FeatureGenerics.ViewModel.FeatureViewModel viewModel);
    }
}
