// Starts the NewRRS cloud stand-in: NewRRSCloud.exe [prefix] [connection string]; the defaults
// come from NewRRSCloud.exe.config (NewRRSCloud_Prefix, NewRRSCloud_Db).
using System;
using System.Configuration;
using System.Threading;

namespace NewRRSCloud
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["NewRRSCloud_Prefix"];
            string db = args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["NewRRSCloud_Db"];
            using (var stub = new NewRRSCloudStub(prefix, db))
            {
                Console.WriteLine("NewRRS cloud stand-in on " + stub.BaseUrl);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
