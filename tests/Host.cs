/*
 * Plays the host program's part around a single plug-in, one simulated driver and one node. Model
 * builds a view model for a feature version and initializes it from optional device properties.
 * Handler wires a data handler to a script on that driver and collects its error messages. Read
 * builds a fresh handler and returns its filled TempModel, and Bank exposes a node's bank bytes so
 * a test can preload or inspect them.
 */
using System.Collections.Generic;
using CommLayer;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureMinDimLevel1To10V;
using NetworkLayout;

/// <summary>
/// Does the host program's part for a test: the plug-in class, a driver, and the handlers on it.
/// </summary>
internal sealed class Host
{
    public readonly FeatureMinDimLevel1To10VPlugin Plugin = new FeatureMinDimLevel1To10VPlugin();
    public readonly SimulatedDriver Driver = new SimulatedDriver();
    public readonly NetworkNode Node = new NetworkNode();
    public readonly List<string> Errors = new List<string>();

    /// <summary>
    /// Sets only the curve selection, dim-to-off and enabled flags; the level bounds and the
    /// selectable-curve flags stay null unless a test sets them.
    /// </summary>
    public static MinDimLevel1To10VDeviceProperties Device(bool curves = true, bool dimToOff = true, bool enabled = true)
    {
        return new MinDimLevel1To10VDeviceProperties
        {
            MinDimLvl1To10VCurveSelection = curves,
            HasDimToOff = dimToOff,
            MinDimLvl1To10VHasEnabled = enabled
        };
    }

    public MinDimLevel1To10VViewModelData Model(int version, IDeviceProperties device = null)
    {
        var model = (MinDimLevel1To10VViewModelData)this.Plugin.GetViewModel(version, this.Plugin.FeatureId, "Min dim level");
        // The device may be null, which leaves the model at its defaults, as the first test shows.
        this.Plugin.InitializeViewModel(device, model);
        return model;
    }

    /// <summary>
    /// Defaults to the new-format read script with dim-to-off values, the one the file tests use.
    /// </summary>
    public FeatureDataHandlerBase Handler(FeatureViewModel model, string scriptId = FeatureMinDimLevel1To10V_ScriptIds.FeatureMinDimLevel1To10V_ReadNewWithDimToOff)
    {
        FeatureDataHandlerBase handler = this.Plugin.GetDataHandler(model, null);
        // GetScript returns null for an unknown id, so a wrong id here leaves the handler without
        // a script.
        handler.Script = this.Plugin.GetScript(scriptId, this.Driver);
        handler.ReadNode = this.Node;
        // Reads and writes go to the same node, so a write followed by a read in a test meets the
        // same bytes.
        handler.WriteNode = this.Node;
        // Only the message is kept and the exception is dropped; tests check how many errors were
        // raised.
        handler.ErrorMessage += (message, exception) => this.Errors.Add(message);
        return handler;
    }

    public MinDimLevel1To10VViewModelData Read(MinDimLevel1To10VViewModelData model, string scriptId)
    {
        FeatureDataHandlerBase handler = this.Handler(model, scriptId);
        // The enabled state is read before the configuration.
        handler.ReadEnabled();
        handler.ReadConfiguration();
        // The reads fill TempModel, the handler's clone of the given model, so the model passed in
        // keeps its own values.
        return (MinDimLevel1To10VViewModelData)handler.TempModel;
    }

    public byte[] Bank(int memoryBank)
    {
        // The driver creates a zeroed 256-byte bank on first use and hands out that same array, so
        // bytes a test writes here are what a script later reads.
        return this.Driver.MemoryBank(this.Node, (ushort)memoryBank);
    }
}
