using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Elvetia.NORVATEC.Framework
{
    /// <summary>
    /// Where the desktop preferences live and how they are written: the counterpart of
    /// NorvatecPreferences.DeserializeObjectFromFile.
    /// </summary>
    internal static class ClientHelper
    {
        public static string GetCurrentDirectory()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        public static void SerializeObjectToFile(object value, string filePath)
        {
            using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                new BinaryFormatter().Serialize(fs, value);
        }
    }
}
