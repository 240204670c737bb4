/*
 * Turns a stored attachment into a Base64 string: it resolves the file on disk from the configured
 * main and saved paths, reads it decrypted, and encodes the bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Beans;
using GestioneAllegatiLib.Tipi;
using log4net;
using Utility;

namespace GestioneAllegatiLib
{
    public class LogicExtractor
    {
        public static string GetAllegatoBase64(DBConnectionParams par, Allegato allegato)
        {
            LogicImpostazioni libimpostazioni = new LogicImpostazioni(par);

            var base64 = string.Empty;

            LogicEncryption le = new LogicEncryption();
            string mainpath = libimpostazioni.GetMainPath();
            List<string> savedpaths = libimpostazioni.SavedPaths();
            ExtendedAttachment a = new ExtendedAttachment(allegato, mainpath, savedpaths);
            // With no resolved file or a blank path, the method returns string.Empty instead of
            // null.
            if (a.AllegatoOriginario != null && !string.IsNullOrWhiteSpace(a.AllegatoOriginario.FullPathName))
            {
                // If decryption throws, LogicEncryption logs the error and returns an empty
                // MemoryStream, so the result is an empty string.
                using (MemoryStream mem = (MemoryStream)le.GetDecryptedStream(a.AllegatoOriginario.FullPathName))
                {
                    mem.Position = 0;
                    mem.ToArray();
                    base64 = Convert.ToBase64String(mem.ToArray());

                }
            }

            return base64;
        }

    }
}
