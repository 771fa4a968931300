/*
 * Reuses the 1-10 V read, write and scaling path and overrides only the range check, which has a
 * different lower bound and a different resource string in its error message.
 */
using System;
using FeatureGenerics;
using CommLayerInterface;

internal class OneToTenVoltLegacyFeature : OneToTenVoltFeature
{
    public OneToTenVoltLegacyFeature(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }
    internal override void SetMinDimLevel(int minDimLevel, NetworkLayout.NetworkNode node)
    {
        if (minDimLevel < ConstantTable.ek(0) || minDimLevel > ConstantTable.ek(6))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStringLoader.LookupString(8279), ResourceStringLoader.LookupString(8283)));
        }

        // This factor must match the one OnMinDimLevelRead in the base class divides by, or levels
        // read back would not match the levels that were set.
        var minDimLevelData = (int)Math.Round(minDimLevel * ConstantTable.ip(0));

        this.FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();

        this.QueueAction(() => this.WriteMinDimLevel(minDimLevelData, node), Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, ReadWriteStatus.Write, node);
    }
}
