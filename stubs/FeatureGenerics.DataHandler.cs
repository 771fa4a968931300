// Stand-in for the host library FeatureGenerics: the feature data of a settings file and the base
// class of a feature's data handler.
using System;
using System.Collections.Generic;
using System.Data;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureGenerics.DataHandler
{
    public class FeatureData
    {
        public FeatureData(string featureId, int? featureIdExtension, int featureVersion)
        {
            this.FeatureId = featureId;
            this.FeatureVersion = featureVersion;
            this.ItemData = new Dictionary<string, FeatureItemData>();
        }

        public string FeatureId { get; }

        public int FeatureVersion { get; set; }

        public Dictionary<string, FeatureItemData> ItemData { get; }
    }

    public class FeatureItemData
    {
        public string ItemName { get; set; }

        public DataTable FeatureData { get; set; }
    }

    public abstract class FeatureDataHandlerBase
    {
        protected FeatureDataHandlerBase(FeatureViewModel model, IFeatures feature)
        {
            this.Model = model;
            this.TempModel = (FeatureViewModel)model.Clone();
            this.FeatureId = feature.FeatureId;
        }

        /// <summary>
        /// Raised with an error's message (and exception, if any) for the host to show.
        /// </summary>
        public event Action<string, Exception> ErrorMessage;

        public FeatureViewModel Model { get; }

        /// <summary>
        /// A copy of the model that the reads fill.
        /// </summary>
        public FeatureViewModel TempModel { get; }

        public string FeatureId { get; }

        public FeatureScript Script { get; set; }

        public NetworkNode ReadNode { get; set; }

        public NetworkNode WriteNode { get; set; }

        public abstract void HandleFeatureDataReceived(string featureName);

        public abstract void ReadConfiguration();

        public abstract void ReadEnabled();

        public abstract void WriteConfiguration();

        public abstract void WriteEnabled();

        protected void InvokeErrorMessage(string message, Exception exception)
        {
            this.ErrorMessage?.Invoke(message, exception);
        }

        /// <summary>
        /// Runs a read or write; when a read's item has arrived in the script's data, hands it on.
        /// </summary>
        protected void ExecuteReadWriteFunction(Action function, string itemName)
        {
            function();
            if (this.Script.GetData(itemName).Rows.Count > 0)
            {
                this.HandleFeatureDataReceived(itemName);
            }
        }
    }
}
