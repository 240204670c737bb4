/*
 * Static helpers for attachments. They classify a file by extension or by its leading RTF bytes,
 * find which folder holds a file, build a display title from whichever linked record is present,
 * and convert between _RiferimentoAllegato values and table-name strings. The configuration
 * readers get scanner settings and an authorization-display flag from the PropertiesManager
 * reached through ManagerProxy.getInstance(). The file and configuration lookups catch and log any
 * exception, then return null or false instead of throwing. Every public method except
 * IsMwDebugging and CheckSignature logs its own name at debug level first.
 */
using DAO.Millewin;
using Millewin.Contract;
using System;
using System.Collections.Generic;
using System.IO;
using ExportPatient.Tipi;
using log4net;

namespace ExportPatient
{   
    public static class _AllegatiUtils
    {        
        /// <summary>
        /// The logger takes its name from GestioneAllegatiLib.AllegatiUtils rather than this class,
        /// so its output appears under that logger name.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(GestioneAllegatiLib.AllegatiUtils));

        /// <summary>
        /// Expects the extension without its dot: "pdf" maps to pdf, but ".pdf" falls through to
        /// null. ToLowerInvariant makes the match case-insensitive, so "JPG" gives immagine, and a
        /// null extension throws NullReferenceException.
        /// </summary>
        public static _TipiDiAllegato? ClassificaAllegato(string extension)
        {
            if (logger.IsDebugEnabled)
                logger.Debug("GestioneAllegati.AllegatiUtils.ClassificaAllegato");

            _TipiDiAllegato? ret;

            ret = null;
            switch (extension.ToLowerInvariant())
            {
                case "pdf": ret = _TipiDiAllegato.pdf; break;

                case "doc": ret = _TipiDiAllegato.documento; break;
                case "docx": ret = _TipiDiAllegato.documento; break;

                case "xls": ret = _TipiDiAllegato.excel; break;
                case "csv": ret = _TipiDiAllegato.excel; break;
                case "xlsx": ret = _TipiDiAllegato.excel; break;

                case "jpg": ret = _TipiDiAllegato.immagine; break;
                case "jpeg": ret = _TipiDiAllegato.immagine; break;
                case "png": ret = _TipiDiAllegato.immagine; break;
                case "bmp": ret = _TipiDiAllegato.immagine; break;
                case "tif": ret = _TipiDiAllegato.immagine; break;
                case "tiff": ret = _TipiDiAllegato.immagine; break;

                case "html": ret = _TipiDiAllegato.html; break;
                case "htm": ret = _TipiDiAllegato.html; break;

                case "txt": ret = _TipiDiAllegato.testo; break;

                case "rtf": ret = _TipiDiAllegato.rtf; break;

                default:
                    //Se nessuno dei tipi conosciuti ritorno null
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Returns the matching directory, not the full file path. It checks path1 first, then each
        /// entry of paths in order, and stops at the first match. For example, if nome is "a.pdf",
        /// path1 lacks it, and paths is ["C:\y","C:\z"] with both holding it, the result is "C:\y".
        /// </summary>
        public static string TrovaAllegato(string nome, string path1, List<string> paths)
        {
            if (logger.IsDebugEnabled)
                logger.Debug("GestioneAllegati.AllegatiUtils.TrovaAllegato");

            string ret = null;
            try
            {
                if (File.Exists(Path.Combine(path1, nome)))
                    ret = path1;
                else
                {
                    if (paths != null)
                    {
                        foreach (string path in paths)
                        {
                            if (File.Exists(Path.Combine(path, nome)))
                            {
                                ret = path;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return ret;
        }

        /// <summary>
        /// Passes the call straight to the shared DebugMessageManager; unlike the other helpers
        /// here, it does not catch exceptions.
        /// </summary>
        public static bool IsMwDebugging()
        {
            return ManagerProxy.getInstance().DebugMessageManager.IsMwDebugging();
        }

        /// <summary>
        /// Takes the title from the first non-null record, in this fixed order: accertamento,
        /// certificato, SOVP, piano terapeutico, concessione. Only when all five are null does it
        /// fall back to the attachment itself, which must then be non-null.
        /// </summary>
        public static string CercaTitolo(Beans.Allegato allegato, Beans.Accertamento acc, Beans.Certificato cert, Beans.SOVP desc, Beans.PianoTerapeutico piate, Beans.Concessione con, string idFascicolo = null)
        {
            if (logger.IsDebugEnabled)
                logger.Debug("GestioneAllegati.AllegatiUtils.CercaTitolo");

            string ret = null;

            if (acc != null)
                ret = "Accertamento: " + acc.Nome;
            else if (cert != null)
                ret = "Certificato del " + cert.DataRegistrazione.Value.ToString("dd-MM-yyyy");
            else if (desc != null)
                ret = "Problema: " + desc.Descrizione;
            else if (piate != null)
                ret = "Piano Terapeutico: " + piate.Nome;
            else if (con != null)
            {
                // For a concessione it prefers the Ppip name, then the authorization date written
                // with slashes, then the bare label.
                if (con.Ppip != null)
                    ret = "Autorizzazione: " + con.Ppip.Nome;
                else if (con.DataAutorizzazione.HasValue)
                    ret = "Autorizzazione: " + con.DataAutorizzazione.Value.ToString("dd/MM/yyyy");
                else
                    ret = "Autorizzazione";
            }
            else
            {
                // The annotation counts as a note only when both it and idFascicolo are non-blank
                // and the two differ. For example, Annotazione "X" with idFascicolo null falls
                // through to the date branch.
                if (!String.IsNullOrWhiteSpace(allegato.Annotazione) && !String.IsNullOrWhiteSpace(idFascicolo) && idFascicolo != allegato.Annotazione)
                    ret = "Nota:" + allegato.Annotazione;
                else
                {
                    if (allegato.DataInserimento.HasValue)
                        ret = "Allegato del " + allegato.DataInserimento.Value.ToString("dd-MM-yyyy");
                    else
                        ret = "Allegato al paziente";
                }
            }
               
            return ret;
        }

        /// <summary>
        /// Mostly the reverse of GetRiferimento. Both pianiterapeutici and concessioni map to
        /// "cart_concessioni_pip", so concessioni comes back from GetRiferimento as
        /// pianiterapeutici. Any other value, allegati included, gives "cart_immagini".
        /// </summary>
        public static string GetRiferimentoTestuale(_RiferimentoAllegato rifAll)
        {
            if (logger.IsDebugEnabled)
                logger.Debug("GestioneAllegati.AllegatiUtils.GetRiferimentoTestuale");

            string ret = null;
            if (rifAll == _RiferimentoAllegato.accertamenti)
                ret = "cart_accert";
            else if (rifAll == _RiferimentoAllegato.certificati)
                ret = "cart_certif";
            else if (rifAll == _RiferimentoAllegato.problemi)
                ret = "cart_descriz";
            else if (rifAll == _RiferimentoAllegato.pianiterapeutici)
                ret = "cart_concessioni_pip";
            else if (rifAll == _RiferimentoAllegato.concessioni)
                ret = "cart_concessioni_pip";
            else
                ret = "cart_immagini";

            return ret;
        }

        /// <summary>
        /// The input is trimmed and lowercased before matching, so " CART_ACCERT " gives
        /// accertamenti. Null, empty and unknown names, "cart_immagini" among them, give allegati.
        /// </summary>
        public static _RiferimentoAllegato GetRiferimento(string rifTabella)
        {
            if (logger.IsDebugEnabled)
                logger.Debug("GestioneAllegati.AllegatiUtils.GetRiferimento");

            _RiferimentoAllegato ret = _RiferimentoAllegato.allegati;

            if (!String.IsNullOrEmpty(rifTabella))
            {
                switch (rifTabella.ToLowerInvariant().Trim())
                {
                    case "cart_accert":
                        ret = _RiferimentoAllegato.accertamenti;
                        break;

                    case "cart_certif":
                        ret = _RiferimentoAllegato.certificati;
                        break;

                    case "cart_descriz":
                        ret = _RiferimentoAllegato.problemi;
                        break;

                    case "cart_concessioni_pip":
                        ret = _RiferimentoAllegato.pianiterapeutici;
                        break;

                    default:
                        //Se nessuno dei tipi conosciuti ritorno _RiferimentoAllegato.allegati
                        break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns true only when the resource fetched with an empty first argument has
        /// allegati_autorizzazioni whose string form is exactly "1". A missing key, any other
        /// value, a null dictionary or any thrown exception gives false.
        /// </summary>
        public static bool VisualizzaConcessioni()
        {
            if (logger.IsDebugEnabled)
                logger.Debug("GestioneAllegati.AllegatiUtils.VisualizzaConcessioni");

            bool ret = false;

            try
            {
                Dictionary<string, object> dic = ManagerProxy.getInstance().PropertiesManager.getResource("", null, "Elvetia-Teltaza");
                if (dic.ContainsKey("allegati_autorizzazioni") && dic["allegati_autorizzazioni"].ToString() == "1")
                    ret = true;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }

            return ret;
        }

        /// <summary>
        /// Reads ScannerDeviceName from the OPZIONI resource. The result is null when the key is
        /// missing; a key holding a null value makes ToString throw inside the try, which also
        /// yields null.
        /// </summary>
        public static string GetScannerDeviceName()
        {
            if (logger.IsDebugEnabled)
                logger.Debug("GestioneAllegati.AllegatiUtils.GetScannerDeviceName");

            string ret = null;

            try
            {
                Dictionary<string, object> dic = ManagerProxy.getInstance().PropertiesManager.getResource("OPZIONI", null, "Elvetia-Teltaza");
                if (dic.ContainsKey("ScannerDeviceName"))
                    ret = dic["ScannerDeviceName"].ToString();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }

            return ret;
        }

        /// <summary>
        /// Does the same OPZIONI lookup for the ScannerDeviceNumber key and returns the value as a
        /// string without parsing it.
        /// </summary>
        public static string GetScannerDeviceNumber()
        {
            if (logger.IsDebugEnabled)
                logger.Debug("GestioneAllegati.AllegatiUtils.GetScannerDeviceNumber");

            string ret = null;

            try
            {
                Dictionary<string, object> dic = ManagerProxy.getInstance().PropertiesManager.getResource("OPZIONI", null, "Elvetia-Teltaza");
                if (dic.ContainsKey("ScannerDeviceNumber"))
                    ret = dic["ScannerDeviceNumber"].ToString();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }

            return ret;
        }

        /// <summary>
        /// Recognizes RTF content by its first five bytes "{\rtf", whatever the extension. Null,
        /// shorter arrays and any other content return null, since RTF is the only signature
        /// checked.
        /// </summary>
        public static _TipiDiAllegato? CheckSignature(byte[] byteArr)
        {
            _TipiDiAllegato? ret = null;

            if ( byteArr != null && byteArr.Length >= 5 &&
                    byteArr[0] == '{' &&
                    byteArr[1] == '\\' &&
                    byteArr[2] == 'r' &&
                    byteArr[3] == 't' &&
                    byteArr[4] == 'f')
            {
                ret = _TipiDiAllegato.rtf;
            }

            return ret;
        }

    }
}
