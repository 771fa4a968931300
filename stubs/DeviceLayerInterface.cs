// Stand-in for the host library DeviceLayerInterface: a device's description, as the host reads it
// from its device catalogue.
namespace DeviceLayerInterface
{
    public interface IDeviceProperties
    {
    }
}

namespace DeviceLayerInterface.FeatureProperties
{
    public interface IPropertiesMinDimLevel1To10V : IDeviceProperties
    {
        int? MinDimLvl1To10VMin { get; }

        int? MinDimLvl1To10VMax { get; }

        bool? MinDimLvl1To10VCurveSelection { get; }

        bool? HasDimToOff { get; }

        bool? MinDimLvl1To10VHasEnabled { get; }

        bool? MinDimLvl1To10VCurvedSelectable { get; }

        bool? MinDimLvl1To8VLinearSelectable { get; }

        bool? MinDimLvl1To9VLinearSelectable { get; }

        bool? MinDimLvl1To8VLogSelectable { get; }

        bool? MinDimLvl1To9VReversedLinearSelectable { get; }

        bool? MinDimLvl0To5VReversedLinearSelectable { get; }
    }

    /// <summary>
    /// Stand-in for a device catalogue entry: the host (the example, a test) sets what the driver has.
    /// </summary>
    public class MinDimLevel1To10VDeviceProperties : IPropertiesMinDimLevel1To10V
    {
        public int? MinDimLvl1To10VMin { get; set; }

        public int? MinDimLvl1To10VMax { get; set; }

        public bool? MinDimLvl1To10VCurveSelection { get; set; }

        public bool? HasDimToOff { get; set; }

        public bool? MinDimLvl1To10VHasEnabled { get; set; }

        public bool? MinDimLvl1To10VCurvedSelectable { get; set; }

        public bool? MinDimLvl1To8VLinearSelectable { get; set; }

        public bool? MinDimLvl1To9VLinearSelectable { get; set; }

        public bool? MinDimLvl1To8VLogSelectable { get; set; }

        public bool? MinDimLvl1To9VReversedLinearSelectable { get; set; }

        public bool? MinDimLvl0To5VReversedLinearSelectable { get; set; }
    }
}
