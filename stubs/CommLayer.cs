// Stand-in for the host libraries CommLayer, CommLayerInterface and NetworkLayout: what a device
// script needs to reach a driver on the bus.
using NetworkLayout;

namespace CommLayer
{
    public interface ICommunicationManager
    {
        byte[] ReadMemoryBank(NetworkNode node, ushort memoryBank, byte address, byte length);

        void WriteMemoryBank(NetworkNode node, ushort memoryBank, byte address, byte[] data);

        void UnlockMemoryBank(NetworkNode node, ushort memoryBank);

        void LockMemoryBank(NetworkNode node, ushort memoryBank);

        void WriteCommandEntry(NetworkNode node, ushort command, byte length, byte[] data, bool repeat);
    }
}

namespace CommLayerInterface
{
    public class CommunicationMessage
    {
        public byte[] Data { get; set; }
    }

    public enum ReadWriteStatus
    {
        Read,
        Write,
        SingleRead,
        SingleWrite
    }
}

namespace NetworkLayout
{
    /// <summary>
    /// A driver on the bus.
    /// </summary>
    public class NetworkNode
    {
    }
}
