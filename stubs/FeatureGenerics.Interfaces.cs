// Stand-in for the host library FeatureGenerics: the interfaces through which the host loads a
// feature plug-in, converts its file data and saves and loads it.
using System.Collections.Generic;
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureGenerics.Interfaces
{
    public interface IFeaturePlugin
    {
        string FeatureId { get; }

        FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet, PrivilegesData privilegesData = null);

        FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null);

        FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null);

        void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null);
    }

    public interface IFeatureConversion
    {
        bool ConversionPossible(FeatureData data, int targetVersion);

        void ConvertData(FeatureData data, int targetVersion, List<string> warnings);
    }

    public interface IFileDataHandler
    {
        bool IsDataValidForSaving();

        FeatureData GetFeatureData(bool allowSaving);

        FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration);
    }
}
