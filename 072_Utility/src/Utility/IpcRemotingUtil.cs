using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

namespace Utility
{
    public static class IpcRemotingUtil
    {
        /// <summary>A client IPC channel under a name of its own, so several can be registered in one process.</summary>
        public static IpcChannel CreateIpcChannelWithUniqueName()
        {
            var props = new Hashtable { ["name"] = "ipc_" + Guid.NewGuid().ToString("N"), ["portName"] = "ipc_" + Guid.NewGuid().ToString("N") };
            return new IpcChannel(props, new BinaryClientFormatterSinkProvider(), new BinaryServerFormatterSinkProvider { TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full });
        }
    }
}
