// Plays the host program: loads the plug-in class, describes a driver, writes settings to it, reads
// them back, saves them to feature data and loads them again, printing what each step gives.
using System;
using CommLayer;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureMinDimLevel1To10V;
using NetworkLayout;

// Fills one view model with chosen values and writes it through a handler onto a node, then reads
// that node with a second handler built on a fresh model. The printed comparison shows whether the
// round trip kept the values, and the saved feature data is finally fed back through the writing
// handler.
IFeaturePlugin plugin = new FeatureMinDimLevel1To10VPlugin();
var driver = new SimulatedDriver();
var node = new NetworkNode();
var device = new MinDimLevel1To10VDeviceProperties
{
    MinDimLvl1To10VMin = 10,
    MinDimLvl1To10VMax = 100,
    MinDimLvl1To10VCurveSelection = true,
    HasDimToOff = true,
    MinDimLvl1To10VHasEnabled = true
};

// The cast relies on GetViewModel returning the concrete model type for this plug-in.
var model = (MinDimLevel1To10VViewModelData)plugin.GetViewModel(5, plugin.FeatureId, "Min dim level 1-10V");
plugin.InitializeViewModel(device, model);
model.LightLevel.Value = 25;
model.CurveSelection.Value = 3;
model.EnabledDimToOff.Value = true;
model.FadeOnTime.Value = 1;
model.FadeOffTime.Value = 3;
model.FeatureEnabled = true;
Print("written", model);

FeatureDataHandlerBase handler = plugin.GetDataHandler(model, null);
handler.ErrorMessage += (message, exception) => Console.WriteLine("error: " + message);
// The reader reuses this script, so both handlers work through one script object.
handler.Script = plugin.GetScript(FeatureMinDimLevel1To10V_ScriptIds.FeatureMinDimLevel1To10V_ReadNewWithDimToOff, driver);
// Read and write share one node, so the reader below sees what this handler wrote.
handler.ReadNode = node;
handler.WriteNode = node;
handler.WriteEnabled();
handler.WriteConfiguration();

var deviceModel = plugin.GetViewModel(5, plugin.FeatureId, "Min dim level 1-10V");
plugin.InitializeViewModel(device, deviceModel);
FeatureDataHandlerBase reader = plugin.GetDataHandler(deviceModel, null);
reader.Script = handler.Script;
reader.ReadNode = node;
reader.ReadEnabled();
reader.ReadConfiguration();
Print("read back", (MinDimLevel1To10VViewModelData)reader.TempModel);
// Compares the written model against the reader's TempModel, not against the fresh deviceModel.
Console.WriteLine("same as written: " + model.EqualsViewModelFromDevice(reader.TempModel, true, true));

// The cast assumes the data handler also implements IFileDataHandler.
var file = (IFileDataHandler)handler;
FeatureData saved = file.GetFeatureData(true);
Console.WriteLine($"saved: version {saved.FeatureVersion}, items {string.Join(", ", saved.ItemData.Keys)}");
// Feeds the saved data back into the handler that produced it.
Print("loaded", (MinDimLevel1To10VViewModelData)file.SetFeatureData(saved, true, true));

static void Print(string step, MinDimLevel1To10VViewModelData settings)
{
    Console.WriteLine($"{step}: level {settings.LightLevel.Value} %, curve {settings.GetSelectedCurve()}, " +
        $"dim to off {(settings.EnabledDimToOff.Value ? "on" : "off")}, fade on {settings.GetSelectedFadeOnTime()}, " +
        $"fade off {settings.GetSelectedFadeOffTime()}, enabled {settings.FeatureEnabled}");
}
