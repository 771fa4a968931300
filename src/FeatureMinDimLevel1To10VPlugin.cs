/*
 * Exposes the 1–10 V minimum-dim-level feature to a generic plugin host and migrates its stored
 * data between feature versions 1 to 5. The plugin hands out a view model built from the feature
 * set's constants, a data handler over that view model, and a script chosen by script ID. The
 * conversion class is meant to be asked ConversionPossible before ConvertData. It refuses
 * downgrades that would drop an enabled dim-to-off setting or one of two curve choices.
 * ConvertData then walks one version at a time, adding or removing item tables.
 */
using Utility;
using System.Data;
using System.Collections.Generic;
using FeatureGenerics.DataHandler;

namespace FeatureMinDimLevel1To10V
{
    /// <summary>
    /// Entry point the host uses to look up this feature's ID, view model, data handler and
    /// read/write scripts.
    /// </summary>
    public class FeatureMinDimLevel1To10VPlugin : FeatureGenerics.Interfaces.IFeaturePlugin
    {
        public string FeatureId
        {
            get
            {
                return FeatureSet.MinDimLevelOneToTenVolt.FeatureId;
            }
        }

        public FeatureGenerics.DataHandler.FeatureDataHandlerBase GetDataHandler(FeatureGenerics.ViewModel.FeatureViewModel viewModel, IFeatures featureSet, PrivilegesData privilegesData = null)
        {
            // The `as` cast yields null when the view model is not a MinDimLevel1To10VViewModel,
            // so the handler then receives null.
            return new MinDimLevelDataHandler(viewModel as MinDimLevel1To10VViewModel);
        }

        public FeatureGenerics.Scripts.FeatureScript GetScript(string scriptId, CommLayer.ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Five script IDs each map to their own script class, all sharing the given
            // communication manager.
            if (scriptId == FeatureMinDimLevel1To10V_ScriptIds.FeatureMinDimLevel1To10V_Write)
            {
                return new NewFormatFeature(commManager);
            }
            else if (scriptId == FeatureMinDimLevel1To10V_ScriptIds.FeatureMinDimLevel1To10V_ReadNew)
            {
                return new CurveSelectionFeature(commManager);
            }
            else if (scriptId == FeatureMinDimLevel1To10V_ScriptIds.FeatureMinDimLevel1To10V_ReadNewWithDimToOff)
            {
                return new DimToOffTableFeature(commManager);
            }
            else if (scriptId == FeatureMinDimLevel1To10V_ScriptIds.FeatureMinDimLevel1To10V_ReadPrevious)
            {
                return new OneToTenVoltFeature(commManager);
            }
            else if (scriptId == FeatureMinDimLevel1To10V_ScriptIds.FeatureMinDimLevel1To10V_ReadPreviousWithDimToOff)
            {
                return new OneToTenVoltLegacyFeature(commManager);
            }

            // Any other script ID, including null, falls through to a null result.
            return null;
        }

        public FeatureGenerics.ViewModel.FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null)
        {
            // The view model is always built from the feature set's own ID and short name together
            // with the requested version.
            return new MinDimLevel1To10VViewModel(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, FeatureSet.MinDimLevelOneToTenVolt.ShortName, featureVersion);
        }

        public void InitializeViewModel(DeviceLayerInterface.IDeviceProperties properties, FeatureGenerics.ViewModel.FeatureViewModel viewModel, NetworkLayout.NetworkNode readNode = null)
        {
            // Copies device properties into the view model; readNode is not consulted here.
            FeatureViewModelSync.SyncFeatureProperties(properties, viewModel);
        }
    }
}

/// <summary>
/// Migrates a feature's item tables between versions 1 and 5, one version per step.
/// </summary>
internal class MinDimLevelConversion : FeatureGenerics.Interfaces.IFeatureConversion
{
    /// <summary>
    /// Curve selection values that block any conversion from version 5 to a lower version.
    /// </summary>
    private const byte ONE_TO_NINE_REVERSED_LINEAR_INDEX = 4;
    private const byte ZERO_TO_FIVE_REVERSED_LINEAR_INDEX = 5;

    private const int FEATURE_VERSION_1 = 1;
    private const int FEATURE_VERSION_2 = 2;
    private const int FEATURE_VERSION_3 = 3;
    private const int FEATURE_VERSION_4 = 4;
    private const int FEATURE_VERSION_5 = 5;

    /// <summary>
    /// Every item table is read only through its first row.
    /// </summary>
    private const int FIRST_ROW = 0;

    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        // The content check runs first; example: data at version 5 with dim-to-off enabled and
        // target 3 returns false even though both versions are in range.
        if (!DimToOffAndCurveAllowConversion(data, targetVersion))
        {
            return false;
        }

        if (data.FeatureVersion < FEATURE_VERSION_1 || data.FeatureVersion > FEATURE_VERSION_5)
        {
            return false;
        }

        return targetVersion >= FEATURE_VERSION_1 && targetVersion <= FEATURE_VERSION_5;
    }

    /// <summary>
    /// Expects each checked item table to have a first row with a non-null value. Example: version
    /// 5 to 4 with curve 4 returns false, while curve 0 returns true. The dim-to-off check can only
    /// return false, so it runs before the curve check's direct return.
    /// </summary>
    private bool DimToOffAndCurveAllowConversion(FeatureData data, int targetVersion)
    {
        if (data.FeatureVersion >= FEATURE_VERSION_4
            && targetVersion < FEATURE_VERSION_4
            && data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues))
        {
            var dimOffFeatureData = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues];

            bool dimToOffEnabled = dimOffFeatureData.FeatureData.Rows[FIRST_ROW]
                .Field<bool>(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff);
            if (dimToOffEnabled)
            {
                return false;
            }
        }

        if (data.FeatureVersion == FEATURE_VERSION_5 && targetVersion < FEATURE_VERSION_5
            && data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection))
        {
            var curveData = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection];
            var curve = curveData.FeatureData.Rows[FIRST_ROW]
                            .Field<byte>(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);

            return !(curve == ONE_TO_NINE_REVERSED_LINEAR_INDEX
                || curve == ZERO_TO_FIVE_REVERSED_LINEAR_INDEX);
        }

        return true;
    }

    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        // Equal source and target versions leave the data untouched.
        if (data.FeatureVersion < targetVersion)
        {
            ConvertDataUpwards(data, targetVersion);
            return;
        }

        if (data.FeatureVersion > targetVersion)
        {
            ConvertDataDownwards(data, targetVersion);
        }
    }

    /// <summary>
    /// Each step raises data.FeatureVersion, so the following check sees the new version. Example:
    /// 2 to 4 runs 2→3, then 3→4, and stops because target 4 is not greater than 4. Version 1 needs
    /// no target test because this method is entered only when the target is above the current
    /// version.
    /// </summary>
    private static void ConvertDataUpwards(FeatureData data, int targetVersion)
    {
        if (data.FeatureVersion == FEATURE_VERSION_1)
        {
            UpdateMinDimVersion1To2(data);
        }

        if (data.FeatureVersion == FEATURE_VERSION_2 && targetVersion > FEATURE_VERSION_2)
        {
            UpdateMinDimVersion2To3(data);
        }

        if (data.FeatureVersion == FEATURE_VERSION_3 && targetVersion > FEATURE_VERSION_3)
        {
            UpdateMinDimVersion3To4(data);
        }

        if (data.FeatureVersion == FEATURE_VERSION_4 && targetVersion > FEATURE_VERSION_4)
        {
            UpdateMinDimVersion4To5(data);
        }
    }

    /// <summary>
    /// Mirrors the upward chain. Example: 5 to 3 runs 5→4 and then 4→3, and stops because target 3
    /// is not below 3.
    /// </summary>
    private static void ConvertDataDownwards(FeatureData data, int targetVersion)
    {
        if (data.FeatureVersion == FEATURE_VERSION_5)
        {
            UpdateMinDimVersion5To4(data);
        }

        if (data.FeatureVersion == FEATURE_VERSION_4 && targetVersion < FEATURE_VERSION_4)
        {
            UpdateMinDimVersion4To3(data);
        }

        if (data.FeatureVersion == FEATURE_VERSION_3 && targetVersion < FEATURE_VERSION_3)
        {
            UpdateMinDimVersion3To2(data);
        }

        if (data.FeatureVersion == FEATURE_VERSION_2 && targetVersion < FEATURE_VERSION_2)
        {
            UpdateMinDimVersion2To1(data);
        }
    }

    private static void UpdateMinDimVersion1To2(FeatureData data)
    {
        data.FeatureVersion = FEATURE_VERSION_2;
        AddEnabledItem(data);
    }

    /// <summary>
    /// Enabled is added only when absent, so data that came up from version 1 keeps the item
    /// already added. The new curve table holds one row with curve 0.
    /// </summary>
    private static void UpdateMinDimVersion2To3(FeatureData data)
    {
        data.FeatureVersion = FEATURE_VERSION_3;

        if (!data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.Enabled))
        {
            AddEnabledItem(data);
        }

        DataTable curveDataTable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);
        curveDataTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, typeof(byte));
        curveDataTable.Rows.Add(0);

        FeatureItemData curveData = new FeatureItemData
        {
            ItemName = FeatureSet.MinDimLevelOneToTenVolt.CurveSelection,
            FeatureData = curveDataTable
        };

        data.ItemData.Add(curveData.ItemName, curveData);
    }

    private static void UpdateMinDimVersion3To4(FeatureData data)
    {
        data.FeatureVersion = FEATURE_VERSION_4;
        AddDimToOffItem(data);
    }

    /// <summary>
    /// Only the version number changes; the curve item already exists from version 3.
    /// </summary>
    private static void UpdateMinDimVersion4To5(FeatureData data)
    {
        data.FeatureVersion = FEATURE_VERSION_5;
    }

    private static void UpdateMinDimVersion5To4(FeatureData data)
    {
        data.FeatureVersion = FEATURE_VERSION_4;

        // Data at version 5 that lacks dim-to-off gets a default table, so version 4 data always
        // carries one.
        if (!data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues))
        {
            AddDimToOffItem(data);
        }
    }

    private static void UpdateMinDimVersion4To3(FeatureData data)
    {
        data.FeatureVersion = FEATURE_VERSION_3;
        // Drops the dim-to-off table; ConversionPossible has already refused this when it was
        // enabled.
        data.ItemData.Remove(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);
    }

    private static void UpdateMinDimVersion3To2(FeatureData data)
    {
        data.FeatureVersion = FEATURE_VERSION_2;

        // The curve table is removed, and Enabled is replaced by a fresh item, so any earlier
        // Enabled value comes back as true.
        data.ItemData.Remove(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);
        data.ItemData.Remove(FeatureSet.MinDimLevelOneToTenVolt.Enabled);
        AddEnabledItem(data);
    }

    private static void UpdateMinDimVersion2To1(FeatureData data)
    {
        data.FeatureVersion = FEATURE_VERSION_1;
        data.ItemData.Remove(FeatureSet.MinDimLevelOneToTenVolt.Enabled);
    }

    /// <summary>
    /// Builds a single-row dim-to-off table: disabled, with the FadeTime0Seconds string as fade-on
    /// and FadeTime10Seconds as fade-off.
    /// </summary>
    private static void AddDimToOffItem(FeatureData data)
    {
        FeatureItemData dimOffData = new FeatureItemData();
        DataTable dimOffDataTable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);

        dimOffDataTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff, typeof(bool));
        dimOffDataTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime, typeof(string));
        dimOffDataTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime, typeof(string));

        dimOffDataTable.Rows.Add(false, FeatureMinDimLevel1To10V.Strings.FadeTime0Seconds, FeatureMinDimLevel1To10V.Strings.FadeTime10Seconds);

        dimOffData.ItemName = FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues;
        dimOffData.FeatureData = dimOffDataTable;

        data.ItemData.Add(dimOffData.ItemName, dimOffData);
    }

    /// <summary>
    /// Builds a single-row Enabled table whose value is true.
    /// </summary>
    private static void AddEnabledItem(FeatureData data)
    {
        FeatureItemData enabledData = new FeatureItemData();
        DataTable enabledDataTable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.Enabled);

        enabledDataTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.Enabled, typeof(bool));

        enabledDataTable.Rows.Add(true);

        enabledData.ItemName = FeatureSet.MinDimLevelOneToTenVolt.Enabled;
        enabledData.FeatureData = enabledDataTable;

        data.ItemData.Add(enabledData.ItemName, enabledData);
    }
}
