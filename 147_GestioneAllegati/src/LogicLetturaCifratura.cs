using System;
using System.Collections.Generic;
using GestioneAllegatiLib;
using GestioneAllegatiLib.Tipi;

namespace GestioneAllegati
{
    /// <summary>
    /// Added: the bulk encryption frmGestioneAllegati (AvviaCifratura) calls on LogicLettura, which
    /// this version of GestioneAllegatiLib lacks; written from its caller. Each attachment file is
    /// encrypted in place with LogicEncryption; the result holds, per attachment, null or the
    /// exception it raised. The two numbers and the cloud logic the caller passes are not used here.
    /// </summary>
    internal static class LogicLetturaCifratura
    {
        public static List<Exception> CifraturaAllegati(this LogicLettura lettura, List<ExtendedAttachment> allegati, int inizio, int quanti, LogicCloud cloud)
        {
            LogicEncryption cifratura = new LogicEncryption();
            List<Exception> eccezioni = new List<Exception>();
            foreach (ExtendedAttachment allegato in allegati)
            {
                try
                {
                    cifratura.EncryptFile(allegato);
                    eccezioni.Add(null);
                }
                catch (Exception ex)
                {
                    eccezioni.Add(ex);
                }
            }
            return eccezioni;
        }
    }
}
