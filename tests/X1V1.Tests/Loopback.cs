using System.Net;
using System.Net.Sockets;
using Xunit;

// The stand-in of one run shares the process (and the settings): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace X1V1.Tests
{
    /// <summary>The stand-in's address: 127.0.0.1 on a port free at the time of the call.</summary>
    static class Loopback
    {
        public static string NewUrl()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return "http://127.0.0.1:" + port + "/";
        }
    }
}
