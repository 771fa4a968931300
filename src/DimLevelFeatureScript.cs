using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System.Data;
using Utility;
using static Utility.FeatureSet;
using Utility.Types;

/// <summary>
/// Base script holding two one-column tables, the level as int and the enabled flag as bool.
/// Subclasses supply how the level is read, set and written.
/// </summary>
internal abstract class DimLevelFeatureScript : FeatureScript {
    /// <summary>
    /// Creates a new minimum dimming level 1 to 10V script given the communication manager it is associated with.
    /// </summary>
    /// <param name="commManager">The communication manager associated with the minimum dimming level 1 to 10V script.</param>
    protected DimLevelFeatureScript(ICommunicationManager commManager) : base(commManager, (CancellationToken)null) {
        // Add the minimum dimming level 1 to 10V value feature data
        DataTable MinDimLevelData = new DataTable(MinDimLevelOneToTenVolt.MinDimLevel);
        // The column name equals the table name and the FeatureData key, and later lookups rely on
        // all three matching.
        MinDimLevelData.Columns.Add(MinDimLevelOneToTenVolt.MinDimLevel, typeof(int));
        FeatureData.Add(MinDimLevelOneToTenVolt.MinDimLevel, MinDimLevelData);

        // Add the minimum dimming level 1 to 10V enabled feature data
        DataTable MinDimLevelEnabledData = new DataTable(MinDimLevelOneToTenVolt.Enabled);
        MinDimLevelEnabledData.Columns.Add(MinDimLevelOneToTenVolt.Enabled, typeof(bool));
        FeatureData.Add(MinDimLevelOneToTenVolt.Enabled, MinDimLevelEnabledData);
    }

    #region Read

    /// <summary>
    /// Clears the stored value and reads the minimum dimming level 1 to 10V value currently programmed.
    /// </summary>
    /// <param name="node">The node associated with this minimum dimming level 1 to 10V script.</param>
    internal void RequestMinDimLevelRead(NetworkNode node) {
        // Clearing first leaves the table empty until the queued read adds its row, so readers see
        // no row rather than an old one.
        FeatureData[MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        QueueAction(() => ReadMinDimLevel(node), MinDimLevelOneToTenVolt.MinDimLevel, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Reads the minimum dimming level 1 to 10V value currently programmed.
    /// </summary>
    /// <param name="node">The node associated with this minimum dimming level 1 to 10V script.</param>
    protected abstract void ReadMinDimLevel(NetworkNode node);

    #endregion

    #region Write

    /// <summary>
    /// Sets the enabled status of the minimum dimming level 1 to 10V script.
    /// </summary>
    /// <param name="enabled">The enabled status of the minimum dimming level 1 to 10V script.</param>
    protected void AddEnabledRow(bool enabled) {
        // Rows are appended, never replaced, and this table is not cleared by
        // RequestMinDimLevelRead. Each call therefore adds another row unless the caller clears
        // it.
        FeatureData[MinDimLevelOneToTenVolt.Enabled].Rows.Add(new object[] { enabled });
    }

    /// <summary>
    /// Sets the minimum dimming level 1 to 10V value for the minimum dimming level 1 to 10V script.
    /// </summary>
    /// <param name="minDimLevel">The minimum dimming level 1 to 10V value of the minimum dimming level 1 to 10V script.</param>
    protected void AddMinDimLevelRow(int minDimLevel) {
        // Appends as well; RequestMinDimLevelRead clears this table so a read leaves one row.
        FeatureData[MinDimLevelOneToTenVolt.MinDimLevel].Rows.Add(new object[] { minDimLevel });
    }

    /// <summary>
    /// Processes the given minimum dimming level 1 to 10V value for the given device.
    /// </summary>
    /// <param name="minDimLevel">The minimum dimming level 1 to 10V value.</param>
    /// <param name="node">The node this minimum dimming level 1 to 10V script is associated with.</param>
    internal abstract void SetMinDimLevel(int minDimLevel, NetworkNode node);

    /// <summary>
    /// Writes the given minimum dimming level 1 to 10V value to the given device.
    /// </summary>
    /// <param name="minDimLevel">The minimum dimming level 1 to 10V value.</param>
    /// <param name="node">The node this minimum dimming level 1 to 10V script is associated with.</param>
    protected abstract void WriteMinDimLevel(int minDimLevel, NetworkNode node);

    #endregion
}
