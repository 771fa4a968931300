/*
 * Drives a minimum dim level and an enabled flag through queued device operations. Each request
 * clears the matching FeatureData table and queues the read or write under that table's key, a
 * read/write status and the node. Reads go through ReadMemoryBank with a callback that parses the
 * reply and adds a row. Min-dim-level reads and writes use the single bank that UsedMemoryBanks
 * reports, and writes are wrapped in unlock and lock. The enabled flag is read from another bank
 * but written as a command entry rather than a memory write.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics;
using CommLayerInterface;

internal class NewFormatFeature : DimLevelFeatureScript
{
    public NewFormatFeature(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }
    /// <summary>
    /// Lists only the min-dim-level bank; the bank read by ReadEnabled and the command entry
    /// written by WriteEnabled are not included.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> {
            (ushort)ConstantTable.ek(10)
        };
    }
    internal void RequestEnabledRead(NetworkLayout.NetworkNode node)
    {
        this.FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();
        this.QueueAction(() => this.ReadEnabled(node), Utility.FeatureSet.MinDimLevelOneToTenVolt.Enabled, ReadWriteStatus.Read, node);
    }
    internal void WriteEnabledState(bool enabled, NetworkLayout.NetworkNode node)
    {
        this.FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();
        this.QueueAction(() => this.WriteEnabled(enabled, node), Utility.FeatureSet.MinDimLevelOneToTenVolt.Enabled, ReadWriteStatus.Write, node);
    }
    internal override void SetMinDimLevel(int minDimLevel, NetworkLayout.NetworkNode node)
    {
        // An out-of-range level throws before anything is cleared or queued, so the table keeps
        // its previous contents.
        if (minDimLevel < ConstantTable.ek(2) || minDimLevel > ConstantTable.ek(6))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStringLoader.LookupString(8279), ResourceStringLoader.LookupString(8266)));
        }
        this.FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        this.QueueAction(() => this.WriteMinDimLevel(minDimLevel, node), Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, ReadWriteStatus.Write, node);
    }
    protected override void ReadMinDimLevel(NetworkLayout.NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ConstantTable.ek(10), (byte)ConstantTable.ek(1), (byte)ConstantTable.ek(0), this.OnMinDimLevelRead, node);
    }
    protected override void WriteMinDimLevel(int minDimLevel, NetworkLayout.NetworkNode node)
    {
        // The level fills one byte of the buffer, and the whole buffer is written at the same
        // offset that ReadMinDimLevel reads.
        byte[] bytes = new byte[ConstantTable.ek(0)];
        bytes[ConstantTable.ek(2)] = (byte)minDimLevel;
        this.UnlockMemoryBank((ushort)ConstantTable.ek(10), node);
        this.WriteMemoryBank((ushort)ConstantTable.ek(10), (byte)ConstantTable.ek(1), bytes, node);
        this.LockMemoryBank((ushort)ConstantTable.ek(10), node);
    }
    protected virtual void ReadEnabled(NetworkLayout.NetworkNode node)
    {
        this.ReadMemoryBank(
            (ushort)ConstantTable.ek(11),
            (byte)ConstantTable.ek(12),
            (byte)ConstantTable.ek(0),
            this.OnEnabledRead,
            node
        );
    }
    protected virtual void WriteEnabled(bool enabled, NetworkLayout.NetworkNode node)
    {
        // Convert.ToByte stores true as 1 and false as 0; Array.Reverse then flips the whole
        // buffer, so each byte set here is sent at the mirrored index.
        byte[] bytes = new byte[ConstantTable.ek(4)];
        bytes[ConstantTable.ek(2)] = (byte)ConstantTable.ek(3);
        bytes[ConstantTable.ek(0)] = Convert.ToByte(enabled);
        Array.Reverse(bytes);
        this.WriteCommandEntry(
            (ushort)ConstantTable.ek(13),
            (byte)ConstantTable.ek(4),
            bytes,
            node,
            ConstantTable.ek(0) != 0
        );
    }
    protected virtual void OnEnabledRead(CommunicationMessage message)
    {
        // BitArray numbers bits from the least significant bit of the first byte upward, so the
        // flag is one bit position counted across the reply bytes.
        var bits = new BitArray(message.Data);
        this.AddEnabledRow(bits[ConstantTable.ek(3)]);
    }
    private void OnMinDimLevelRead(CommunicationMessage message)
    {
        // The level is one raw reply byte, passed on unscaled, unlike the 1-10 V feature.
        int minDimLevel = message.Data[ConstantTable.ek(2)];
        this.AddMinDimLevelRow(minDimLevel);
    }
}
