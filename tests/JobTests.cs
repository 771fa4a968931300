/*
 * Drives the plug-in through Host the way the host program does: building view models and
 * narrowing them by device properties, reading what the simulated driver holds, writing and
 * reading back through each script, saving a model as FeatureData and loading it into another
 * version, validating, and comparing and copying models. Each test starts a new Host, so driver
 * memory and errors never carry over. Bank numbers and addresses are taken from ConstantTable and
 * FeatureSet rather than written out.
 */
using System;
using System.Linq;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureMinDimLevel1To10V;
using Utility;
using Xunit;
using static FeatureMinDimLevel1To10V.FeatureMinDimLevel1To10V_ScriptIds;

/// <summary>
/// One test a job of the plug-in, called the way the host calls it.
/// </summary>
public class JobTests
{
    private static readonly FeatureSet.MinDimLevelOneToTenVoltFeature Items = FeatureSet.MinDimLevelOneToTenVolt;

    [Fact]
    public void ModelHasDefaultsAndTheDeviceNarrowsIt()
    {
        var host = new Host();
        MinDimLevel1To10VViewModelData plain = host.Model(5);
        Assert.Equal(new[] { 0, 0, 100 }, new[] { plain.LightLevel.Value, plain.LightLevel.Min, plain.LightLevel.Max });
        Assert.Equal(new byte[] { 0, 0, 4 }, new[] { plain.CurveSelection.Value, plain.FadeOnTime.Value, plain.FadeOffTime.Value });
        Assert.Equal((6, 5, false), (plain.AvailableCurves.Count, plain.AvailableFadeTimes.Count, plain.EnabledDimToOff.Value));

        var device = Host.Device();
        device.MinDimLvl1To10VMin = 10;
        device.MinDimLvl1To10VMax = 90;
        device.MinDimLvl1To9VLinearSelectable = true;
        device.MinDimLvl0To5VReversedLinearSelectable = true;
        // A minimum of 10 and a maximum of 90 narrow the level's range, raise its value from 0 to
        // 10, and are kept as OriginalMinDimLevel.
        MinDimLevel1To10VViewModelData model = host.Model(5, device);
        Assert.Equal(new[] { 10, 10, 90, 10 }, new[] { model.LightLevel.Min, model.LightLevel.Value, model.LightLevel.Max, model.OriginalMinDimLevel });
        Assert.True(model.HasCurveSelection && model.HasDimToOff && model.HasEnabled);
        // Only the two curves the device marks selectable remain: key 2 (linear 1-9V) and key 5
        // (reversed linear 0-5V); the default 0 is not among them, so the selection moves to 2.
        Assert.Equal(new byte[] { 2, 5 }, model.AvailableCurves.Keys);
        Assert.Equal(2, model.CurveSelection.Value);

        // A null model gives ArgumentException, and a model of another type gives
        // InvalidCastException.
        Assert.Throws<ArgumentException>(() => host.Plugin.InitializeViewModel(device, null));
        Assert.Throws<InvalidCastException>(() => host.Plugin.InitializeViewModel(device, new OtherModel()));
    }

    [Fact]
    public void ReadFillsTempModelWithWhatTheDriverHolds()
    {
        var host = new Host();
        // Bank 202 is the new format's bank; the level sits at address 5.
        byte[] bank = host.Bank(ConstantTable.ek(10));
        bank[ConstantTable.ek(1)] = 42;
        // Three bytes at address 8 are the dim-to-off values: 1 reads back as EnabledDimToOff
        // true, then fade on 2 and fade off 3.
        new byte[] { 1, 2, 3 }.CopyTo(bank, ConstantTable.ek(12));
        bank[Items.EnabledMemoryAddress] = 1;
        bank[Items.CurveSelectionMemoryAddress] = 3;
        MinDimLevel1To10VViewModelData read = host.Read(host.Model(5, Host.Device()), FeatureMinDimLevel1To10V_ReadNewWithDimToOff);
        Assert.Equal((42, (byte)3, true, true), (read.LightLevel.Value, read.CurveSelection.Value, read.EnabledDimToOff.Value, read.FeatureEnabled));
        Assert.Equal(new byte[] { 2, 3 }, new[] { read.FadeOnTime.Value, read.FadeOffTime.Value });

        // Bank 203, address 8 is the status byte; 0x10 is bit 4, the enabled bit, so the Write
        // script reads FeatureEnabled as true and the level 42 from bank 202.
        host.Bank(ConstantTable.ek(11))[ConstantTable.ek(12)] = 0x10;
        read = host.Read(host.Model(3), FeatureMinDimLevel1To10V_Write);
        Assert.Equal((42, true), (read.LightLevel.Value, read.FeatureEnabled));

        // The previous format keeps the level scaled by 2.54 in bank 201 at address 6: 127 / 2.54
        // = 50, the same for both previous-format scripts.
        host.Bank(ConstantTable.ek(7))[ConstantTable.ek(9)] = 127;
        Assert.Equal(50, host.Read(host.Model(1), FeatureMinDimLevel1To10V_ReadPrevious).LightLevel.Value);
        Assert.Equal(50, host.Read(host.Model(1), FeatureMinDimLevel1To10V_ReadPreviousWithDimToOff).LightLevel.Value);

        Assert.Null(host.Plugin.GetScript("unknown", host.Driver));
        // Single() asserts each script uses exactly one bank: 202 for the write and new-format
        // scripts, 201 for the previous-format ones.
        Assert.Equal(
            new[] { ConstantTable.ek(10), ConstantTable.ek(10), ConstantTable.ek(10), ConstantTable.ek(7), ConstantTable.ek(7) },
            new[] { FeatureMinDimLevel1To10V_Write, FeatureMinDimLevel1To10V_ReadNew, FeatureMinDimLevel1To10V_ReadNewWithDimToOff, FeatureMinDimLevel1To10V_ReadPrevious, FeatureMinDimLevel1To10V_ReadPreviousWithDimToOff }
                .Select(id => (int)host.Plugin.GetScript(id, host.Driver).UsedMemoryBanks().Single()));
    }

    [Theory]
    [InlineData(FeatureMinDimLevel1To10V_ReadNewWithDimToOff, 5)]
    [InlineData(FeatureMinDimLevel1To10V_ReadNew, 3)]
    [InlineData(FeatureMinDimLevel1To10V_Write, 3)]
    [InlineData(FeatureMinDimLevel1To10V_ReadPrevious, 1)]
    [InlineData(FeatureMinDimLevel1To10V_ReadPreviousWithDimToOff, 1)]
    public void WrittenSettingsReadBackTheSame(string scriptId, int version)
    {
        var host = new Host();
        // Versions above 1 get a device, except with the Write script, so those models have no
        // curve selection or dim-to-off, and the two if blocks below skip them.
        IDeviceProperties device = version > 1 && scriptId != FeatureMinDimLevel1To10V_Write ? Host.Device() : null;
        MinDimLevel1To10VViewModelData model = host.Model(version, device);
        model.LightLevel.Value = 37;
        model.FeatureEnabled = true;
        if (model.HasCurveSelection)
        {
            model.CurveSelection.Value = 1;
        }

        if (model.HasDimToOff)
        {
            model.EnabledDimToOff.Value = true;
            model.FadeOnTime.Value = 3;
            model.FadeOffTime.Value = 1;
        }

        FeatureDataHandlerBase writer = host.Handler(model, scriptId);
        writer.WriteEnabled();
        writer.WriteConfiguration();

        // The read goes into a fresh model of the same version and device, so nothing left over
        // from the written model can make the comparison pass.
        MinDimLevel1To10VViewModelData read = host.Read(host.Model(version, device), scriptId);
        // With the Write script the enabled state is left out of the comparison: the driver only
        // records the command entry and never changes its status byte.
        Assert.True(model.EqualsViewModelFromDevice(read, scriptId != FeatureMinDimLevel1To10V_Write, true));
        if (scriptId == FeatureMinDimLevel1To10V_Write)
        {
            // The Write script leaves exactly one command entry, with the data bytes 1 and 4.
            Assert.Equal(new byte[] { 1, 4 }, host.Driver.CommandEntries.Single().Data);
        }

        if (version == 1)
        {
            // 37 * 2.54 = 93.98, which rounds to 94 in bank 201 at address 6.
            Assert.Equal(Math.Round(37 * ConstantTable.ip(0)), host.Bank(ConstantTable.ek(7))[ConstantTable.ek(9)]);
        }
    }

    [Fact]
    public void SavedFeatureDataHoldsTheModelsTables()
    {
        var host = new Host();
        MinDimLevel1To10VViewModelData model = host.Model(5, Host.Device());
        model.LightLevel.Value = 60;
        model.CurveSelection.Value = 3;
        model.EnabledDimToOff.Value = true;
        model.FadeOnTime.Value = 2;
        model.FeatureEnabled = true;
        // The data handler also serves as the file handler.
        var file = (IFileDataHandler)host.Handler(model);

        FeatureData data = file.GetFeatureData(true);
        Assert.Equal((host.Plugin.FeatureId, 5), (data.FeatureId, data.FeatureVersion));
        // Four items, in this order, each saved as a one-row table.
        Assert.Equal(new[] { Items.Enabled, Items.MinDimLevel, Items.CurveSelection, Items.DimToOffValues }, data.ItemData.Keys);
        Assert.Equal(new object[] { true }, data.ItemData[Items.Enabled].FeatureData.Rows[0].ItemArray);
        Assert.Equal(new object[] { 60 }, data.ItemData[Items.MinDimLevel].FeatureData.Rows[0].ItemArray);
        Assert.Equal(new object[] { (byte)3 }, data.ItemData[Items.CurveSelection].FeatureData.Rows[0].ItemArray);
        // The fade times are saved as their texts from AvailableFadeTimes: 2 for fade on and the
        // default 4 for fade off.
        Assert.Equal(new object[] { true, model.AvailableFadeTimes[2], model.AvailableFadeTimes[4] }, data.ItemData[Items.DimToOffValues].FeatureData.Rows[0].ItemArray);

        model.EnabledDimToOff.Value = false;
        model.FadeOnTime.Value = 7;
        // A fade time with no entry in AvailableFadeTimes is saved as "Unknown fade time", and the
        // row is still written after dim-to-off is turned off.
        Assert.Equal(new object[] { false, "Unknown fade time", model.AvailableFadeTimes[4] }, file.GetFeatureData(true).ItemData[Items.DimToOffValues].FeatureData.Rows[0].ItemArray);

        model.LightLevel.Value = 150;
        // 150 is outside the level's range, so the model fails validation: no items are saved and
        // one error message is raised.
        Assert.Empty(file.GetFeatureData(true).ItemData);
        Assert.Single(host.Errors);
    }

    [Fact]
    public void LoadingConvertsDataOfAnotherVersion()
    {
        var host = new Host();
        MinDimLevel1To10VViewModelData first = host.Model(1);
        first.LightLevel.Value = 30;
        FeatureData data = ((IFileDataHandler)host.Handler(first)).GetFeatureData(true);
        // Version 1 data loads into a version 5 model: the level 30 stays, the feature comes in
        // enabled and dim-to-off off.
        var loaded = (MinDimLevel1To10VViewModelData)((IFileDataHandler)host.Handler(host.Model(5, Host.Device()))).SetFeatureData(data, true, true);
        Assert.Equal((30, true, false), (loaded.LightLevel.Value, loaded.FeatureEnabled, loaded.EnabledDimToOff.Value));
        // Loading converts the passed FeatureData in place: it now holds a CurveSelection item of
        // 0.
        Assert.Equal(new object[] { (byte)0 }, data.ItemData[Items.CurveSelection].FeatureData.Rows[0].ItemArray);

        data = ((IFileDataHandler)host.Handler(host.Model(5, Host.Device(curves: false)))).GetFeatureData(true);
        // Data saved from a model without curve selection still loads into a version 4 model.
        Assert.NotNull(((IFileDataHandler)host.Handler(host.Model(4, Host.Device()))).SetFeatureData(data, true, true));

        MinDimLevel1To10VViewModelData fifth = host.Model(5, Host.Device());
        fifth.LightLevel.Value = 20;
        fifth.CurveSelection.Value = 3;
        data = ((IFileDataHandler)host.Handler(fifth)).GetFeatureData(true);
        loaded = (MinDimLevel1To10VViewModelData)((IFileDataHandler)host.Handler(host.Model(3, Host.Device()))).SetFeatureData(data, true, true);
        // Going down from version 5 to 3 keeps the level and the curve.
        Assert.Equal((20, (byte)3), (loaded.LightLevel.Value, loaded.CurveSelection.Value));
        Assert.Empty(host.Errors);
    }

    [Fact]
    public void ValidationMarksWhatIsWrongAndNamesTheSelection()
    {
        var host = new Host();
        var device = Host.Device();
        device.MinDimLvl1To10VMin = 10;
        MinDimLevel1To10VViewModelData model = host.Model(5, device);
        model.CurveSelection.Value = 1;
        model.LightLevel.Value = 5;
        Assert.False(model.IsValid);
        // With curve 1, level 5 is below the device minimum of 10 and is marked as an error.
        Assert.Equal(ParameterStatus.Error, model.LightLevel.Status);

        model.CurveSelection.Value = 2;
        // With curve 2 the same level 5 passes, so the level check depends on the selected curve.
        Assert.True(model.IsValid);
        // Curve 2, fade on 0 and the default fade off 4 are named by the model's tables.
        Assert.Equal(("Linear 1-9V", "0 s", "10 s"), (model.GetSelectedCurve(), model.GetSelectedFadeOnTime(), model.GetSelectedFadeOffTime()));

        model.AvailableCurves.Remove(2);
        model.FadeOnTime.Value = 7;
        model.FadeOffTime.Value = 9;
        // A value with no entry in its table is named "Unknown curve" or "Unknown fade time"
        // rather than throwing.
        Assert.Equal(("Unknown curve", "Unknown fade time", "Unknown fade time"), (model.GetSelectedCurve(), model.GetSelectedFadeOnTime(), model.GetSelectedFadeOffTime()));
    }

    [Fact]
    public void ComparesAndCopiesSettings()
    {
        var host = new Host();
        var device = Host.Device();
        device.MinDimLvl1To10VMin = 10;
        // Only the logarithmic curve, key 3, is marked selectable, so it is the only curve left
        // and the selection.
        device.MinDimLvl1To8VLogSelectable = true;
        MinDimLevel1To10VViewModelData model = host.Model(5, device);
        model.LightLevel.Value = 44;
        model.FeatureEnabled = true;
        FeatureDataHandlerBase writer = host.Handler(model);
        writer.WriteEnabled();
        writer.WriteConfiguration();

        MinDimLevel1To10VViewModelData read = host.Read(host.Model(5, device), FeatureMinDimLevel1To10V_ReadNewWithDimToOff);
        Assert.True(model.EqualsViewModelFromDevice(read, true, true));
        read.LightLevel.Value = 45;
        Assert.False(model.EqualsViewModelFromDevice(read, true, true));
        // With configuration not compared, the differing level no longer matters, but a differing
        // enabled state does.
        Assert.True(model.EqualsViewModelFromDevice(read, true, false));
        read.FeatureEnabled = false;
        Assert.False(model.EqualsViewModelFromDevice(read, true, false));

        MinDimLevel1To10VViewModelData copy = host.Model(3);
        // Copy into a version 3 model without a device brings over the range, the original
        // minimum, the curves and fade times and the flags, and Clone gives the same.
        copy.Copy(model);
        foreach (MinDimLevel1To10VViewModelData other in new[] { copy, (MinDimLevel1To10VViewModelData)model.Clone() })
        {
            Assert.Equal(new[] { 44, 10, 100, 10 }, new[] { other.LightLevel.Value, other.LightLevel.Min, other.LightLevel.Max, other.OriginalMinDimLevel });
            Assert.Equal(new byte[] { 3 }, other.AvailableCurves.Keys);
            Assert.Equal(model.AvailableFadeTimes, other.AvailableFadeTimes);
            Assert.True(other.HasCurveSelection && other.HasDimToOff && other.HasEnabled && other.FeatureEnabled);
        }
    }

    /// <summary>
    /// A view model of another type, used only to make InitializeViewModel throw
    /// InvalidCastException.
    /// </summary>
    private sealed class OtherModel : FeatureViewModel
    {
        public OtherModel()
            : base("Other", "Other", 1, null)
        {
        }

        public override object Clone() => this;

        public override void InitializeParameterDictionary()
        {
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration) => false;
    }
}
