/*
 * Reads and writes a single-byte curve selection and an enabled flag held in one memory bank of a
 * network node. Callers clear the result table and queue a read or write through the base class's
 * action queue. Reads fetch MaxMessageSize bytes from the bank and hand the reply to a callback,
 * which takes only the first byte and appends it as a row. Writes wrap a zero-padded buffer in an
 * unlock, write, lock sequence on the same bank.
 */
using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using  Utility;

internal class CurveSelectionFeature : NewFormatFeature
{
    public CurveSelectionFeature(ICommunicationManager commManager) : base(commManager)
    {
        // The table and its only column are both named by the CurveSelection key, and FeatureData
        // is looked up by that same key.
        var dtMinDimLevel1To10V = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);
        dtMinDimLevel1To10V.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, typeof(byte));

        FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, dtMinDimLevel1To10V);
    }

    internal void RequestCurveSelectionRead(NetworkNode node)
    {
        // Clearing before queuing leaves the table empty until OnCurveSelectionRead adds the row
        // for this read.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Clear();
        QueueAction(() => ReadCurveSelection(node), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection,
            ReadWriteStatus.SingleRead, node);
    }

    internal void QueueCurveSelectionWrite(byte curveSelection, NetworkNode node)
    {
        // Clearing here also drops any earlier read value, so the table shows nothing until a
        // fresh read.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Clear();
        QueueAction(() => WriteCurveSelection(curveSelection, node), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection,
            ReadWriteStatus.SingleWrite, node);
    }


    protected override void ReadEnabled(NetworkNode node)
    {
        ReadMemoryBank((ushort)FeatureSet.MinDimLevelOneToTenVolt.MemoryBank, (byte)FeatureSet.MinDimLevelOneToTenVolt.EnabledMemoryAddress,
            (byte)FeatureSet.MinDimLevelOneToTenVolt.MaxMessageSize, OnEnabledRead, node);
    }


    protected override void WriteEnabled(bool enabled, NetworkNode node)
    {
        // The write sits between unlock and lock of the same bank.
        UnlockMemoryBank((ushort)FeatureSet.MinDimLevelOneToTenVolt.MemoryBank, node);

        // The buffer is MaxMessageSize long and zero-filled, and only byte 0 carries the flag:
        // true gives 1, false gives 0.
        var tempMessage = new Byte[FeatureSet.MinDimLevelOneToTenVolt.MaxMessageSize];
        tempMessage[0] = Convert.ToByte(enabled);

        WriteMemoryBank((ushort)FeatureSet.MinDimLevelOneToTenVolt.MemoryBank, (byte)FeatureSet.MinDimLevelOneToTenVolt.EnabledMemoryAddress,
            tempMessage, node);

        LockMemoryBank((ushort)FeatureSet.MinDimLevelOneToTenVolt.MemoryBank, node);
    }


    protected void ReadCurveSelection(NetworkNode node)
    {
        ReadMemoryBank((ushort)FeatureSet.MinDimLevelOneToTenVolt.MemoryBank, (byte)FeatureSet.MinDimLevelOneToTenVolt.CurveSelectionMemoryAddress,
            (byte)FeatureSet.MinDimLevelOneToTenVolt.MaxMessageSize, OnCurveSelectionRead, node);
    }


    protected void WriteCurveSelection(byte curveSelection, NetworkNode node)
    {
        UnlockMemoryBank((ushort)FeatureSet.MinDimLevelOneToTenVolt.MemoryBank, node);

        var tempMessage = new Byte[FeatureSet.MinDimLevelOneToTenVolt.MaxMessageSize];
        tempMessage[0] = curveSelection;

        WriteMemoryBank((ushort)FeatureSet.MinDimLevelOneToTenVolt.MemoryBank, (byte)FeatureSet.MinDimLevelOneToTenVolt.CurveSelectionMemoryAddress,
            tempMessage, node);

        LockMemoryBank((ushort)FeatureSet.MinDimLevelOneToTenVolt.MemoryBank, node);
    }


    protected override void OnEnabledRead(CommunicationMessage message)
    {
        // Only a first byte of exactly 1 counts as enabled, so 0 or 2 both give false.
        AddEnabledRow(message.Data[0] == 1);
    }

    
    protected void OnCurveSelectionRead(CommunicationMessage message)
    {
        // Only the first byte of the MaxMessageSize reply is used.
        AddCurveRow(message.Data[0]);
    }

    protected void AddCurveRow(byte curveSelection)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Rows.Add(new object[] {curveSelection});
    }
}
