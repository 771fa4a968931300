/*
 * Tests for the minimum dim level feature, covering conversion between feature versions, refusal
 * of saved data on load, validation of curves and fade times, each script's level range, the flags
 * set by each version and the offered curves. A Host helper builds view models for a version and
 * device, gives their data handlers and the plugin, and gathers load errors. Saved and Load send
 * data through IFileDataHandler, so converted or edited FeatureData can be fed back into a fresh
 * model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureMinDimLevel1To10V;
using Utility;
using Xunit;
using static FeatureMinDimLevel1To10V.FeatureMinDimLevel1To10V_ScriptIds;

/// <summary>
/// The rules that the jobs rest on: conversion, validation, the scripts' ranges, the version rules and loading.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Short name for the item keys, used to look up and compare ItemData entries.
    /// </summary>
    private static readonly FeatureSet.MinDimLevelOneToTenVoltFeature Items = FeatureSet.MinDimLevelOneToTenVolt;

    /// <summary>
    /// xUnit makes a new class instance for each test, so each test gets its own Host and its own
    /// Errors list.
    /// </summary>
    private readonly Host host = new Host();

    [Fact]
    public void ConversionAddsAndRemovesTheItemsOfEachVersion()
    {
        var conversion = new MinDimLevelConversion();
        // Shared by every conversion call below; its contents are never checked.
        var warnings = new List<string>();

        FeatureData data = this.Saved(this.host.Model(1));
        // Going from 1 to 2 adds Enabled after MinDimLevel, and the assertion also checks that key
        // order.
        conversion.ConvertData(data, 2, warnings);
        Assert.Equal(new[] { Items.MinDimLevel, Items.Enabled }, data.ItemData.Keys);

        data = this.Saved(this.host.Model(2));
        conversion.ConvertData(data, 3, warnings);
        Assert.Equal(3, data.FeatureVersion);
        // The step from 2 to 3 keeps Enabled true and adds CurveSelection with curve 0.
        Assert.Equal(new[] { Items.MinDimLevel, Items.Enabled, Items.CurveSelection }, data.ItemData.Keys);
        Assert.Equal(new object[] { true }, data.ItemData[Items.Enabled].FeatureData.Rows[0].ItemArray);
        Assert.Equal(new object[] { (byte)0 }, data.ItemData[Items.CurveSelection].FeatureData.Rows[0].ItemArray);

        data = this.Saved(this.host.Model(3));
        // A single call jumps from 3 to 5, passing through 4, and leaves DimToOffValues off with
        // fade times "0 s" and "10 s".
        conversion.ConvertData(data, 5, warnings);
        Assert.Equal(5, data.FeatureVersion);
        Assert.Equal(new object[] { false, "0 s", "10 s" }, data.ItemData[Items.DimToOffValues].FeatureData.Rows[0].ItemArray);

        // Data saved from a device without dim to off still has DimToOffValues after going down to
        // 4.
        data = this.Saved(this.host.Model(5, Host.Device(dimToOff: false)));
        conversion.ConvertData(data, 4, warnings);
        Assert.Contains(Items.DimToOffValues, data.ItemData.Keys);

        data = this.Saved(this.host.Model(5, Host.Device()));
        conversion.ConvertData(data, 2, warnings);
        Assert.Equal(2, data.FeatureVersion);
        // The keys are sorted before comparing because the downgrade from 5 to 2 only fixes which
        // keys remain, not their order.
        Assert.Equal(new[] { Items.Enabled, Items.MinDimLevel }, data.ItemData.Keys.OrderBy(key => key));
        Assert.Equal(new object[] { true }, data.ItemData[Items.Enabled].FeatureData.Rows[0].ItemArray);
        // Going down again from 2 to 1 drops Enabled, leaving only MinDimLevel.
        conversion.ConvertData(data, 1, warnings);
        Assert.Equal(new[] { Items.MinDimLevel }, data.ItemData.Keys);
    }

    [Fact]
    public void LoadingRefusesDataItCannotUse()
    {
        FeatureData data = this.Saved(this.host.Model(5, Host.Device()));
        // Version 6 is newer than the version 5 model, so loading returns null.
        data.FeatureVersion = 6;
        Assert.Null(this.Load(data, this.host.Model(5, Host.Device())));

        MinDimLevel1To10VViewModelData dimToOffOn = this.host.Model(5, Host.Device());
        dimToOffOn.EnabledDimToOff.Value = true;
        // Version 3 cannot hold dim to off turned on, so this data is refused.
        Assert.Null(this.Load(this.Saved(dimToOffOn), this.host.Model(3, Host.Device())));

        MinDimLevel1To10VViewModelData reversed = this.host.Model(5, Host.Device());
        reversed.CurveSelection.Value = 4;
        // Curve 4 is beyond what version 4 offers, so this data is refused.
        Assert.Null(this.Load(this.Saved(reversed), this.host.Model(4, Host.Device())));

        data = this.Saved(this.host.Model(5, Host.Device()));
        data.ItemData.Remove(Items.MinDimLevel);
        // Data without its MinDimLevel item is refused.
        Assert.Null(this.Load(data, this.host.Model(5, Host.Device())));

        data = this.Saved(this.host.Model(5, Host.Device(dimToOff: false)));
        // Data saved for a device without dim to off does not load into a device that has it.
        Assert.Null(this.Load(data, this.host.Model(5, Host.Device())));

        // One error is logged for each of the five refusals above.
        Assert.Equal(5, this.host.Errors.Count);
    }

    [Fact]
    public void ValidatorMarksCurvesTheModelCannotUse()
    {
        var device = Host.Device();
        // Only the 1 to 8 V linear curve is marked, so curve 3 is not offered and fails.
        device.MinDimLvl1To8VLinearSelectable = true;
        MinDimLevel1To10VViewModelData model = this.host.Model(5, device);
        model.CurveSelection.Value = 3;
        Assert.False(model.IsValid);
        Assert.Equal((ParameterStatus.Error, "The curve is not offered by the device."), (model.CurveSelection.Status, model.CurveSelection.StatusMessage));

        // This model is never initialized with device properties, so HasCurveSelection is set by
        // hand and only the version 4 curve range applies: 3 passes and 4 fails.
        var fourth = (MinDimLevel1To10VViewModelData)this.host.Plugin.GetViewModel(4, this.host.Plugin.FeatureId, "Min dim level");
        fourth.HasCurveSelection = true;
        fourth.CurveSelection.Value = 3;
        Assert.True(fourth.IsValid);
        fourth.CurveSelection.Value = 4;
        Assert.False(fourth.IsValid);
        Assert.Equal(ParameterStatus.Error, fourth.CurveSelection.Status);
    }

    [Fact]
    public void ValidatorChecksFadeTimesWhileDimToOffIsOn()
    {
        const string Message = "The fade time is not one of the available fade times.";
        MinDimLevel1To10VViewModelData model = this.host.Model(5, Host.Device());
        model.EnabledDimToOff.Value = true;
        // 5 is not an available fade time while dim to off is on, and the fade on time is left
        // valid.
        model.FadeOffTime.Value = 5;
        Assert.False(model.IsValid);
        Assert.Equal((ParameterStatus.Error, Message), (model.FadeOffTime.Status, model.FadeOffTime.StatusMessage));
        Assert.Equal(ParameterStatus.Valid, model.FadeOnTime.Status);

        model.EnabledDimToOff.Value = false;
        // With dim to off off, revalidation no longer gives the fade time message.
        model.Validate();
        Assert.NotEqual(Message, model.FadeOffTime.StatusMessage);
    }

    [Theory]
    [InlineData(FeatureMinDimLevel1To10V_ReadNew, 101, "0..100")]
    [InlineData(FeatureMinDimLevel1To10V_ReadPrevious, 9, "10..100")]
    [InlineData(FeatureMinDimLevel1To10V_ReadPreviousWithDimToOff, 0, "1..100")]
    public void EachScriptRefusesALevelOutsideItsRange(string scriptId, int level, string range)
    {
        // Every row uses a version 1 model; only the script id chosen for the handler sets the
        // range, and each level is one step outside it.
        MinDimLevel1To10VViewModelData model = this.host.Model(1);
        model.LightLevel.Value = level;
        var error = Assert.Throws<ArgumentException>(() => this.host.Handler(model, scriptId).WriteConfiguration());
        Assert.Equal("The minimum dim level is not within the range " + range + ".", error.Message);
    }

    /// <summary>
    /// Each row gives the version, then the expected HasEnabled, FeatureEnabled and HasDimToOff;
    /// version 2 clears FeatureEnabled, which starts as true.
    /// </summary>
    [Theory]
    [InlineData(1, false, true, false)]
    [InlineData(2, false, false, false)]
    [InlineData(3, true, true, false)]
    [InlineData(4, true, true, true)]
    [InlineData(5, true, true, true)]
    public void VersionRulesSetTheFlags(int version, bool hasEnabled, bool featureEnabled, bool hasDimToOff)
    {
        var model = (MinDimLevel1To10VViewModelData)this.host.Plugin.GetViewModel(version, this.host.Plugin.FeatureId, "Min dim level");
        model.FeatureEnabled = true;
        // The device offers dim to off, yet only versions 4 and 5 report it.
        this.host.Plugin.InitializeViewModel(new MinDimLevel1To10VDeviceProperties { HasDimToOff = true }, model);
        Assert.Equal((hasEnabled, featureEnabled, hasDimToOff), (model.HasEnabled, model.FeatureEnabled, model.HasDimToOff));
    }

    [Fact]
    public void OnlyTheMarkedCurvesOfTheVersionAreOffered()
    {
        var device = new MinDimLevel1To10VDeviceProperties { MinDimLvl1To8VLogSelectable = true, MinDimLvl1To9VReversedLinearSelectable = true };
        MinDimLevel1To10VViewModelData model = this.host.Model(5, device);
        // Version 5 offers both marked curves and selects the first, 3.
        Assert.Equal(new byte[] { 3, 4 }, model.AvailableCurves.Keys);
        Assert.Equal(3, model.CurveSelection.Value);
        // Version 4 has no curve 4, so it offers only 3.
        Assert.Equal(new byte[] { 3 }, this.host.Model(4, device).AvailableCurves.Keys);

        device.MinDimLvl1To8VLogSelectable = false;
        // With only the reversed curve marked, no curve of version 4 is marked, and all four of
        // its curves are offered.
        Assert.Equal(new byte[] { 0, 1, 2, 3 }, this.host.Model(4, device).AvailableCurves.Keys);
    }

    private FeatureData Saved(MinDimLevel1To10VViewModelData model)
    {
        // Writes the model's state as FeatureData through its file data handler.
        return ((IFileDataHandler)this.host.Handler(model)).GetFeatureData(true);
    }

    private FeatureViewModel Load(FeatureData data, MinDimLevel1To10VViewModelData model)
    {
        // Returns the loaded view model, or null when the data is refused.
        return ((IFileDataHandler)this.host.Handler(model)).SetFeatureData(data, true, true);
    }
}
