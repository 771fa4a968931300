/*
 * Keeps a one-table cache of dim-to-off settings for a node, refilled by queued memory-bank reads
 * and cleared before queued writes. The constructor builds the table with a boolean flag and two
 * byte fade-time columns and registers it in FeatureData. A read request clears the table and
 * queues ReadDimToOffValues, whose callback AddDimToOffRow appends one row per reply message. A
 * write request clears it and queues an unlock, write and lock of the bank and offset that the
 * read uses.
 */
using System;
using System.Data;
using FeatureGenerics;
using CommLayerInterface;

internal class DimToOffTableFeature : CurveSelectionFeature
{
    public DimToOffTableFeature(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        // The table name is also its FeatureData key, so the request methods and AddDimToOffRow
        // must all look it up with this same constant.
        DataTable dimToOffValues = new DataTable(Utility.FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);
        dimToOffValues.Columns.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff, typeof(bool));
        dimToOffValues.Columns.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime, typeof(byte));
        dimToOffValues.Columns.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime, typeof(byte));
        this.FeatureData.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, dimToOffValues);
    }
    internal void RequestDimToOffRead(NetworkLayout.NetworkNode node)
    {
        // Clearing before queueing means rows from an earlier read never mix with the rows of the
        // new one.
        this.FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear();
        this.QueueAction(() => this.ReadDimToOffValues(node), Utility.FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, ReadWriteStatus.Read, node);
    }
    internal void QueueDimToOffWrite(byte[] values, NetworkLayout.NetworkNode node)
    {
        this.FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear();
        this.QueueAction(() => this.WriteDimToOffValuesToDevice(values, node), Utility.FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, ReadWriteStatus.Write, node);
    }
    protected void ReadDimToOffValues(NetworkLayout.NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ConstantTable.ek(10), (byte)ConstantTable.ek(12), (byte)ConstantTable.ek(5), this.AddDimToOffRow, node);
    }
    protected void WriteDimToOffValuesToDevice(byte[] values, NetworkLayout.NetworkNode node)
    {
        // The bank is unlocked only around the write and locked again after it; bank and offset
        // match ReadDimToOffValues, so a later read returns what was written here.
        this.UnlockMemoryBank((ushort)ConstantTable.ek(10), node);
        this.WriteMemoryBank((ushort)ConstantTable.ek(10), (byte)ConstantTable.ek(12), values, node);
        this.LockMemoryBank((ushort)ConstantTable.ek(10), node);
    }
    protected void AddDimToOffRow(CommunicationMessage message)
    {
        var rows = this.FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Rows;
        object[] row = new object[ConstantTable.ek(5)];
        // The flag cell is true only when its reply byte equals the compared constant; the other
        // two cells copy raw reply bytes unchanged.
        row[ConstantTable.ek(2)] = message.Data[ConstantTable.ek(2)] == ConstantTable.ek(0);
        row[ConstantTable.ek(0)] = message.Data[ConstantTable.ek(0)];
        row[ConstantTable.ek(4)] = message.Data[ConstantTable.ek(4)];
        rows.Add(row);
    }
}
