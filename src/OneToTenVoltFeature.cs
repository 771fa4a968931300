/*
 * Handles the minimum dim level for a device that stores a scaled value in one memory bank.
 * SetMinDimLevel range-checks the caller's level, multiplies it by the factor ConstantTable.ip(0)
 * and queues the write. OnMinDimLevelRead divides a reply byte by the same factor, so rows hold
 * the caller's units. Writes store the scaled value as a two-byte unsigned integer between an
 * unlock and a lock of the bank.
 */
using System;
using System.Collections.Generic;
using System.Text;
using FeatureGenerics;
using CommLayerInterface;

internal class OneToTenVoltFeature : DimLevelFeatureScript
{
    public OneToTenVoltFeature(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> {
            (ushort)ConstantTable.ek(7)
        };
    }
    internal override void SetMinDimLevel(int minDimLevel, NetworkLayout.NetworkNode node)
    {
        if (minDimLevel < ConstantTable.ek(8) || minDimLevel > ConstantTable.ek(6))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStringLoader.LookupString(8279), ResourceStringLoader.LookupString(8259)));
        }
        // Scaling happens before queueing, so WriteMinDimLevel receives device units; Math.Round
        // uses banker's rounding, so a product ending in .5 goes to the even integer.
        var minDimLevelData = (int)Math.Round(minDimLevel * ConstantTable.ip(0));
        this.FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        this.QueueAction(() => this.WriteMinDimLevel(minDimLevelData, node), Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, ReadWriteStatus.Write, node);
    }
    protected override void ReadMinDimLevel(NetworkLayout.NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ConstantTable.ek(7), (byte)ConstantTable.ek(9), (byte)ConstantTable.ek(0), this.OnMinDimLevelRead, node);
    }
    protected override void WriteMinDimLevel(int minDimLevel, NetworkLayout.NetworkNode node)
    {
        // BitConverter follows the machine's byte order, and Convert.ToUInt16 throws
        // OverflowException if the scaled level falls outside 0 to 65535.
        byte[] bytes = BitConverter.GetBytes(Convert.ToUInt16(minDimLevel));
        this.UnlockMemoryBank((ushort)ConstantTable.ek(7), node);
        this.WriteMemoryBank((ushort)ConstantTable.ek(7), (byte)ConstantTable.ek(9), bytes, node);
        this.LockMemoryBank((ushort)ConstantTable.ek(7), node);
    }
    private void OnMinDimLevelRead(CommunicationMessage message)
    {
        int minDimLevel = message.Data[ConstantTable.ek(2)];
        // Only one reply byte is read, so the value divided here is at most 255 before it is
        // converted back.
        minDimLevel = (int)Math.Round(minDimLevel / ConstantTable.ip(0));
        this.AddMinDimLevelRow(minDimLevel);
    }
}
