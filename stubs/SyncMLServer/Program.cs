// Starts the SyncML sync server stand-in: SyncMLServer.exe [prefix] [database] [user:password;...];
// the defaults come from SyncMLServer.exe.config (SyncMLServer_Prefix, SyncMLServer_Db, SyncMLServer_Accounts).
using System;
using System.Configuration;
using System.Threading;

namespace SyncMLServer
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["SyncMLServer_Prefix"];
            string db = args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["SyncMLServer_Db"];
            string accounts = args.Length > 2 ? args[2] : ConfigurationManager.AppSettings["SyncMLServer_Accounts"];
            using (var stub = new SyncMLServerStub(prefix, SyncMLServerStub.Database(db), accounts))
            {
                Console.WriteLine("SyncML server stand-in on " + stub.BaseUrl + " (database " + db + ")");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
