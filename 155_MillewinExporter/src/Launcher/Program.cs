namespace Launcher
{
    using System;
    using System.Windows.Forms;
    using MillewinExporter;
    using Q6XOiN2rVubXeNV7vGR;

    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            string p = String.Empty;
            string p2 = String.Empty;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == StringLookup.IQ3HpMXntM(~257666806 ^ -257663355))
                {
                    if (i < args.Length - 1)
                    {
                        p = args[i + 1];
                        i++;
                    }
                }
                if (args[i] == StringLookup.IQ3HpMXntM(-621186641 ^ -621183429))
                {
                    if (i < args.Length - 1)
                    {
                        p2 = args[i + 1];
                        i++;
                    }
                }
            }
            Application.Run(new frmExporter(p, p2));
        }
    }
}

namespace MillewinExporter.Properties
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Configuration;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;
    using Q6XOiN2rVubXeNV7vGR;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0"), DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager resourceManager = new ResourceManager("MillewinExporter.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = resourceManager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap error
        {
            get
            {
                return (System.Drawing.Bitmap)ResourceManager.GetObject(StringLookup.IQ3HpMXntM(-993338540 ^ -993340216), resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap OkIcon
        {
            get
            {
                return (System.Drawing.Bitmap)ResourceManager.GetObject(StringLookup.IQ3HpMXntM(-1264857952 << 1 ^ 1765250794), resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap open2
        {
            get
            {
                return (System.Drawing.Bitmap)ResourceManager.GetObject(StringLookup.IQ3HpMXntM(-228253820 - -1037805304 ^ 809552334), resourceCulture);
            }
        }
    }

    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance;

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        static Settings()
        {
            defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());
        }
    }
}
