using System;
using System.Windows.Forms;
using log4net;
using log4net.Appender;
using log4net.Layout;
using MilleBridge.Adapter;
using Utility;

namespace ImportVacciniObdalin
{
    static class Program
    {
        /// <summary>Opens the import form for the user given with /U userid (the host program's user).</summary>
        [STAThread]
        static void Main(string[] args)
        {
            string userid = string.Empty;
            for (int i = 0; i < args.Length - 1; i++)
                if (args[i] == "/U")
                    userid = args[++i];
            Logging.Init();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Beans.IUser user;
            using (var adapter = new UserAdapter(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())))
                user = adapter.GetUserFromId(userid);
            if (user == null)
            {
                MessageBox.Show("Utente " + userid + " non trovato", "ImportVacciniObdalin");
                return;
            }
            Application.Run(new frmImport(user));
        }
    }

    /// <summary>The log of the import: log4net repository "ImportVacciniObdalin", written to ImportVacciniObdalin.log beside the program.</summary>
    internal static class Logging
    {
        public static class BackEnd
        {
            public static string FileLocation { get; } = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ImportVacciniObdalin.log");
        }

        public static void Init()
        {
            var appender = new FileAppender { File = BackEnd.FileLocation, Layout = new PatternLayout("%date %-5level %message%newline") };
            appender.ActivateOptions();
            log4net.Config.BasicConfigurator.Configure(LogManager.CreateRepository("ImportVacciniObdalin"), appender);
        }
    }

    internal static class UtilityFunctions
    {
        /// <summary>Opens the file with the program the desktop associates with it.</summary>
        public static void OpenFileForEdit(string path)
        {
            System.Diagnostics.Process.Start(path);
        }
    }
}
