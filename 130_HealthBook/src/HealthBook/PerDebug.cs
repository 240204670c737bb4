/*
 * Appends a timestamped line to a label-specific text file in the TEMP folder, opening and closing
 * the file on every call.
 */
using System.IO;

namespace HealthBook
{
    public static class PerDebug
    {
        public static void Log(string etichetta, string msg)
        {
            using (FileStream fs = new FileStream(System.Environment.GetEnvironmentVariable("TEMP") + @"\" + etichetta + "_log.txt", FileMode.Append))
            using (StreamWriter sw = new StreamWriter(fs))
            {
                sw.WriteLine(System.DateTime.Now.ToString() + " " + msg);
                sw.Close();
            }
        }
    }
}
