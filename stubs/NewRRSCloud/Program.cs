// Starts the NewRRS cloud stand-in: NewRRSCloud.exe [prefix] [connection string] [sign-in prefix] [accounts];
// the defaults come from NewRRSCloud.exe.config (NewRRSCloud_Prefix, NewRRSCloud_Db, NewRRSCloud_TokenPrefix,
// NewRRSCloud_Accounts).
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
            string tokenPrefix = args.Length > 2 ? args[2] : ConfigurationManager.AppSettings["NewRRSCloud_TokenPrefix"];
            string accounts = args.Length > 3 ? args[3] : ConfigurationManager.AppSettings["NewRRSCloud_Accounts"];
            using (var stub = new NewRRSCloudStub(prefix, db, null, tokenPrefix, accounts))
            {
                Console.WriteLine("NewRRS cloud stand-in on " + stub.BaseUrl + ", sign-in on " + tokenPrefix);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
