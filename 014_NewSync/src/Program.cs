using System;

namespace NewSync
{
    class Program
    {
        static void Main(string[] args)
        {
            string optionsLine = string.Empty;
            string sUNATTENDED_RUN = string.Empty;

            for (int i = 0; i < args.Length; i++)
            {
                // Arguments are uppercased and joined with "|" so options match case-insensitively
                // and each value ends at the next separator.
                optionsLine += args[i].ToString().ToUpper();
                optionsLine += "|";
            }

            ParseCommandLine(optionsLine, out  sUNATTENDED_RUN);

            // "/U=1" runs unattended and hides the console window.
            if (sUNATTENDED_RUN == "1")
            {
                ServiceUtils.HideConsole();
            }

            NewSync newSync = new NewSync();
            newSync.run();

        }

        static void ParseCommandLine(string sCommandLine, out string sUNATTENDED_RUN)
        {
            // A missing /U= option yields an empty string, which leaves the console visible.
            string temp = ExtractOptionValue(sCommandLine, "/U=");
            sUNATTENDED_RUN = temp;
        }

        static string ExtractOptionValue(string CmdLine, string Option)
        {
            // Extract the value of an option from command line
            // Option value separator is '='
            // If the function finds the specified option, the return value is
            // the string from the '=' to the next option, if any, or to the end of the line
            // If the option is not found the result will be an empty string
            string temp = string.Empty;
            int point_option = CmdLine.IndexOf(Option);
            if (point_option >= 0)
            {
                // Searches for "=" from the option start; for "/U=1|" the value is "1".
                int point_uguale_option = CmdLine.IndexOf("=", point_option);
                if (point_uguale_option >= 0)
                {
                    int point_endopt = CmdLine.IndexOf("|", point_uguale_option + 1);
                    if (point_endopt >= 0)
                        temp = CmdLine.Substring(point_uguale_option + 1, point_endopt - point_uguale_option - 1);
                    else
                        temp = CmdLine.Substring(point_uguale_option + 1);
                }
            }
            return temp;
        }



    }
}
