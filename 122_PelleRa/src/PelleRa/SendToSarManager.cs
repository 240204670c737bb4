/*
 * Sends an ePrescription through the PelleRaServices of the Main instance and records the outcome
 * through the IMillewin context given to the constructor. PrepareForSendToSar builds the request
 * XML with LACN.SendToMelsarixManager and then patches two of its nodes. SendToSar writes EP.Data
 * to a file, zips it and submits the zip path. It then stores the service response as a comment
 * through SaveCommentToDb. Failures are sorted by matching the lowercased exception text and are
 * thrown as ePrescriptionException, with messages that end in the call-center description and
 * number.
 */
using Eu.Teltaza.MilleCommons.Beans.Beans;
using System;

namespace PelleRa
{
    public class SendToSarManager : IDisposable
    {
        /// <summary>
        /// These are public and not readonly. The constructor copies both values into its messages,
        /// so a later change reaches only instances created afterwards.
        /// </summary>
        public static string NORLEBEX_CallCenter_Number = StringProtection.Decode(10806);
        public static string NORLEBEX_CallCenter_Description = StringProtection.Decode(10832);

        string header;
        string header_EN;
        string excetionmsg;
        string excetionmsg_none;

        static string _barcodeDelimiter = StringProtection.Decode(10878);
        static string _responseDelimiter = StringProtection.Decode(10886);

        /// <summary>
        /// Set only by the constructor. SaveCommentToDb dereferences it, so a null argument fails
        /// only when a comment is saved.
        /// </summary>
        Elvetia.Millewin.Contract.IMillewin _millewincontext = null;
        private static log4net.ILog _log = log4net.LogManager.GetLogger(typeof(SendToSarManager));

        public SendToSarManager(Elvetia.Millewin.Contract.IMillewin Millewin)
        {
            // Each message is a decoded lead text, a newline, then the call-center description and
            // number joined by two more decoded parts. Only the lead text differs between the four
            // messages.
            this.header = $"{StringProtection.Decode(9546)}{Environment.NewLine}{StringProtection.Decode(9642)}{NORLEBEX_CallCenter_Description}{StringProtection.Decode(9674)}{NORLEBEX_CallCenter_Number}";

            this.header_EN = $"{StringProtection.Decode(9750)}{Environment.NewLine}{StringProtection.Decode(9642)}{NORLEBEX_CallCenter_Description}{StringProtection.Decode(9674)}{NORLEBEX_CallCenter_Number}";

            this.excetionmsg = $"{StringProtection.Decode(9870)}{Environment.NewLine}{StringProtection.Decode(9642)}{NORLEBEX_CallCenter_Description}{StringProtection.Decode(9674)}{NORLEBEX_CallCenter_Number}";
            this.excetionmsg_none = $"{StringProtection.Decode(9952)}{Environment.NewLine}{StringProtection.Decode(9642)}{NORLEBEX_CallCenter_Description}{StringProtection.Decode(9674)}{NORLEBEX_CallCenter_Number}";
            _millewincontext = Millewin;
        }

        /// <summary>
        /// Builds the outgoing request with the shared MELSARIX preparation, then overwrites two nodes
        /// of the resulting XML; SelectSingleNode returns null when a node is missing, so both
        /// nodes must exist or a NullReferenceException follows.
        /// </summary>
        public string PrepareForSendToSar(string IdPaziente, string IdImpegnativa)
        {
            // Both folders sit under the application base directory, so the paths do not depend on
            // the current working directory.
            string configsDir = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringProtection.Decode(9994));
            string tempFolder = System.IO.Path.Combine(configsDir, StringProtection.Decode(10016));

            // The using block disposes the manager even when LoadXml or a node lookup throws.
            using (LACN.SendToMelsarixManager sendtomefmanager = new LACN.SendToMelsarixManager(_millewincontext))
            {

                string jsonrequestdata = sendtomefmanager.PrepareForSendToMelsarix(IdPaziente, IdImpegnativa, tempFolder, StringProtection.Decode(10046), string.Empty);


                System.Xml.XmlDocument jsondoc = new System.Xml.XmlDocument();
                // LoadXml throws XmlException unless the returned request is well-formed XML.
                jsondoc.LoadXml(jsonrequestdata);

                jsondoc.DocumentElement.SelectSingleNode(StringProtection.Decode(10112)).InnerText = StringProtection.Decode(10180);
                // This casts Globals.User to Beans.User, so any other user type throws
                // InvalidCastException.
                jsondoc.DocumentElement.SelectSingleNode(StringProtection.Decode(10190)).InnerText = ((Beans.User)Elvetia.Millewin.Contract.Globals.User).CodiceFiscale;

                // InnerXml serializes the whole patched document, root element included.
                return jsondoc.InnerXml;
            }
        }
        /// <summary>
        /// On success it returns a decoded prefix plus the service result. Recognized failures are
        /// thrown as ePrescriptionException. An unmatched general exception is returned as text in
        /// msg.
        /// </summary>
        public string SendToSar(Beans.ePrescription EP, PelleRa.Main norlebex)
        {
            string msg = string.Empty;
            string zippedPath = null;
            string exres = null;

            try
            {
                zippedPath = CreateFile(EP.Data);
                exres = norlebex.PelleRaServices.InvioRicette(zippedPath, norlebex.UserInfo);

                msg = StringProtection.Decode(10254) + exres;

                // CreateImage may return null, and SaveCommentToDb then omits the barcode segment.
                LACN.Barcode NRE = CreateImage(EP.Data);

                // If this call fails after InvioRicette has already returned, the general handler
                // still runs and overwrites the success text in msg.
                SaveCommentToDb(exres, EP.IdPaziente, EP.IdPrescription, NRE);
            }
            catch (System.Web.Services.Protocols.SoapException ex)
            {
                // An ePrescriptionException thrown in this block is not caught by the next catch
                // clause, because sibling catch clauses guard only the try block.
                _log.Error(ex);
                if (ex.Message != null)
                {
                    // The checks run in order and the first matching pattern decides the error
                    // type. Text that matches neither pattern becomes ErroreGenerico with the
                    // general header.
                    if (ex.Message.ToLower().Contains(StringProtection.Decode(10264)))
                    {

                        msg = StringProtection.Decode(10304) + excetionmsg;

                        throw new Beans.ePrescriptionException(Beans.ePrescriptionErrorType.RichiestaErrata, msg);
                    }

                    if (ex.Message.ToLower().Contains(StringProtection.Decode(10314)))
                    {

                        msg = StringProtection.Decode(10304) + excetionmsg_none;
                        throw new Beans.ePrescriptionException(Beans.ePrescriptionErrorType.PrenotazioneValorizzata, msg);
                    }

                    msg = StringProtection.Decode(10304) + this.header;
                    throw new Beans.ePrescriptionException(Beans.ePrescriptionErrorType.ErroreGenerico, msg);
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex.StackTrace);
                _log.Error(ex.InnerException);

                // This is the fallback. If no pattern below matches, msg is returned carrying the
                // raw exception message.
                msg = StringProtection.Decode(10304) + ex.Message;
                if (ex.Message.ToLower().Contains(StringProtection.Decode(10264)))
                {

                    msg = StringProtection.Decode(10304) + excetionmsg;

                    throw new Beans.ePrescriptionException(Beans.ePrescriptionErrorType.RichiestaErrata, msg);
                }
                if (ex.Message.ToLower().Contains(StringProtection.Decode(10314)))
                {

                    msg = StringProtection.Decode(10304) + excetionmsg_none;

                    throw new Beans.ePrescriptionException(Beans.ePrescriptionErrorType.PrenotazioneValorizzata, msg);
                }
                // A third pattern maps to the same PrenotazioneValorizzata result as the check
                // above.
                if (ex.Message.ToLower().Contains(StringProtection.Decode(10346)))
                {

                    msg = StringProtection.Decode(10304) + excetionmsg_none;
                    throw new Beans.ePrescriptionException(Beans.ePrescriptionErrorType.PrenotazioneValorizzata, msg);
                }

                if (ex.Message.ToLower().Contains(StringProtection.Decode(10388)) ||
                    ex.Message.ToLower().Contains(StringProtection.Decode(10426)))
                {

                    msg = StringProtection.Decode(10304) + this.header;
                    throw new Beans.ePrescriptionException(Beans.ePrescriptionErrorType.ErroreGenerico, msg);
                }

                // Message text matching this pattern is parsed as XML; text that is not well-formed
                // leaves msg as set above.
                if (ex.Message.ToLower().Contains(StringProtection.Decode(10500)))
                {

                    System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                    try
                    {
                        xmlDoc.LoadXml(ex.Message);
                    }
                    catch (System.Xml.XmlException)
                    {
                        xmlDoc = new System.Xml.XmlDocument();
                    }

                    System.Xml.XmlNamespaceManager nsmgr = new System.Xml.XmlNamespaceManager(xmlDoc.NameTable);
                    nsmgr.AddNamespace(StringProtection.Decode(10530), StringProtection.Decode(10542));
                    // When the node is found, its inner markup replaces the fallback text after
                    // the prefix.
                    if (xmlDoc.SelectSingleNode(StringProtection.Decode(10628), nsmgr) != null)
                        msg = StringProtection.Decode(10304) + xmlDoc.SelectSingleNode(StringProtection.Decode(10628), nsmgr).InnerXml;
                }

            }

            return msg;
        }

        void SaveCommentToDb(string jsonMessage, string idPatient, string idPriscription, LACN.Barcode NRE)
        {

            string comment = "";
            // For example, with response text R and a null NRE, the comment is the decoded label,
            // the response delimiter, R, then the delimiter again.
            if (NRE != null)
                comment = comment + _barcodeDelimiter + NRE.Bar1 + NRE.Bar2 + _barcodeDelimiter;

            comment = comment + StringProtection.Decode(10728) + _responseDelimiter + jsonMessage + _responseDelimiter;

            // Both ids pass through StringToHex before the call, while the comment text is passed
            // unchanged.
            _millewincontext.SalvaCommentoImpegnativa(idPatient.StringToHex(), idPriscription.StringToHex(), comment);

        }

        LACN.Barcode CreateImage(string Message)
        {
            LACN.Barcode NRE = null;
            return NRE;
        }

        string CreateFile(string EPJson)
        {
            // Both files use fixed names in one folder, so each call overwrites the previous
            // request and archive. The folder must already exist, or StreamWriter throws
            // DirectoryNotFoundException.
            string exeDirectory = AppDomain.CurrentDomain.BaseDirectory;
            string tempFolder = System.IO.Path.Combine(exeDirectory, StringProtection.Decode(10734));
            string fileName = System.IO.Path.Combine(tempFolder, StringProtection.Decode(10748));

            // Append is false, so existing content is replaced. Encoding.UTF8 writes a byte order
            // mark before the text.
            using (System.IO.StreamWriter parmFileWriter = new System.IO.StreamWriter(fileName, false, System.Text.Encoding.UTF8))
            {
                parmFileWriter.Write(EPJson);
            }

            string zipName = System.IO.Path.Combine(tempFolder, StringProtection.Decode(10778));

            // The writer has already been closed, so the text is flushed to disk before ZipFile
            // reads it.
            Utility.Zip.ZipFile(fileName, zipName, false);

            return zipName;
        }

        /// <summary>
        /// Holds no resources of its own and does not dispose the IMillewin context, so that
        /// context's lifetime stays with whoever supplied it.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
