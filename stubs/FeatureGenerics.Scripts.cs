// Stand-in for the host library FeatureGenerics: the base class of a device script. It runs each
// queued action at once and reaches the driver through the communication manager.
using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility.Types;

namespace FeatureGenerics.Scripts
{
    public abstract class FeatureScript
    {
        private readonly ICommunicationManager commManager;

        protected FeatureScript(ICommunicationManager commManager, CancellationToken cancellationToken)
        {
            this.commManager = commManager;
            this.FeatureData = new Dictionary<string, DataTable>();
        }

        /// <summary>
        /// The values the script has read or written, by item name.
        /// </summary>
        public Dictionary<string, DataTable> FeatureData { get; }

        public DataTable GetData(string itemName)
        {
            return this.FeatureData[itemName];
        }

        public abstract List<ushort> UsedMemoryBanks();

        protected void QueueAction(Action action, string itemName, ReadWriteStatus status, NetworkNode node)
        {
            action();
        }

        protected void ReadMemoryBank(ushort memoryBank, byte address, byte length, Action<CommunicationMessage> callback, NetworkNode node)
        {
            callback(new CommunicationMessage { Data = this.commManager.ReadMemoryBank(node, memoryBank, address, length) });
        }

        protected void WriteMemoryBank(ushort memoryBank, byte address, byte[] data, NetworkNode node)
        {
            this.commManager.WriteMemoryBank(node, memoryBank, address, data);
        }

        protected void UnlockMemoryBank(ushort memoryBank, NetworkNode node)
        {
            this.commManager.UnlockMemoryBank(node, memoryBank);
        }

        protected void LockMemoryBank(ushort memoryBank, NetworkNode node)
        {
            this.commManager.LockMemoryBank(node, memoryBank);
        }

        protected void WriteCommandEntry(ushort command, byte length, byte[] data, NetworkNode node, bool repeat)
        {
            this.commManager.WriteCommandEntry(node, command, length, data, repeat);
        }
    }
}
