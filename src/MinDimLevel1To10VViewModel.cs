namespace FeatureMinDimLevel1To10V
{
    /// <summary>
    /// MinDimLevel1To10V view model.
    /// </summary>
    public sealed class MinDimLevel1To10VViewModel : MinDimLevel1To10VViewModelData
    {
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="FeatureMinDimLevel1To10V.MinDimLevel1To10VViewModel"/> class.
        /// </summary>
        /// <param name="featureId">Feature identifier.</param>
        /// <param name="readableName">Readable name.</param>
        /// <param name="featureVersion">Feature version.</param>
        /// <param name="featureIdExtension">Feature identifier extension.</param>
        public MinDimLevel1To10VViewModel(
            string featureId,
            string readableName,
            int featureVersion = 1,
            int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            this.SubscribeEvents();
        }

        /// <summary>
        /// Copies the specified model.
        /// </summary>
        /// <param name="model">Model to copy.</param>
        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            // Detach handlers first so they do not run while base.Copy overwrites the data, and so
            // the later SubscribeEvents does not attach a second set.
            this.UnsubscribeEvents();
            base.Copy(model);
            this.SubscribeEvents();
            // Raise a single change notification only after copying and resubscribing are both
            // done.
            this.InvokeViewModelChanged(ConstantTable.ek(2) != 0);
        }
    }
}
