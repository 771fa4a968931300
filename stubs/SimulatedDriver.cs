// Stand-in for a lighting driver on the bus: it keeps each node's memory banks as bytes, answers a
// read with what is stored, stores a write unless the bank is locked, and keeps the lock changes and
// command entries it gets.
using System;
using System.Collections.Generic;
using System.Linq;
using NetworkLayout;

namespace CommLayer
{
    public class SimulatedDriver : ICommunicationManager
    {
        private readonly Dictionary<(NetworkNode, ushort), byte[]> memoryBanks = new Dictionary<(NetworkNode, ushort), byte[]>();

        /// <summary>
        /// Each unlock (false) and lock (true) of a memory bank, in order.
        /// </summary>
        public List<(NetworkNode Node, ushort MemoryBank, bool Locked)> LockChanges { get; } = new List<(NetworkNode, ushort, bool)>();

        public List<(NetworkNode Node, ushort Command, byte[] Data)> CommandEntries { get; } = new List<(NetworkNode, ushort, byte[])>();

        /// <summary>
        /// The 256 bytes of a node's memory bank, for a host to look at or fill.
        /// </summary>
        public byte[] MemoryBank(NetworkNode node, ushort memoryBank)
        {
            if (!this.memoryBanks.TryGetValue((node, memoryBank), out byte[] bytes))
            {
                bytes = new byte[256];
                this.memoryBanks[(node, memoryBank)] = bytes;
            }

            return bytes;
        }

        public byte[] ReadMemoryBank(NetworkNode node, ushort memoryBank, byte address, byte length)
        {
            byte[] data = new byte[length];
            Array.Copy(this.MemoryBank(node, memoryBank), address, data, 0, length);
            return data;
        }

        public void WriteMemoryBank(NetworkNode node, ushort memoryBank, byte address, byte[] data)
        {
            if (this.LockChanges.LastOrDefault(change => change.Node == node && change.MemoryBank == memoryBank).Locked)
            {
                return;
            }

            Array.Copy(data, 0, this.MemoryBank(node, memoryBank), address, data.Length);
        }

        public void UnlockMemoryBank(NetworkNode node, ushort memoryBank)
        {
            this.LockChanges.Add((node, memoryBank, false));
        }

        public void LockMemoryBank(NetworkNode node, ushort memoryBank)
        {
            this.LockChanges.Add((node, memoryBank, true));
        }

        public void WriteCommandEntry(NetworkNode node, ushort command, byte length, byte[] data, bool repeat)
        {
            this.CommandEntries.Add((node, command, data));
        }
    }
}
