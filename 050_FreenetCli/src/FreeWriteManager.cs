/*
 * Turns one incoming patient record, given as an XML string, into a stored and synchronized
 * patient for a guest doctor. The constructor cleans the string, transforms it with the "PrilaVia"
 * stylesheet and keeps the result in doc, which makeData later reads, so one instance serves one
 * record. makeData looks up the requesting user by cfrichiedente and searches that user's guests
 * for cfmedico, creating the guest if none matches. It then updates the guest's name, writes the
 * patient from doc, pushes it through a PUT sync, adjusts the stored record and returns the record
 * id passed through StringToHex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;

using Utility;
using CoreBusiness;
using MilleBridge;
using MilleBridge.DBModel;


using System.Xml;
using Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using System.Data.SqlTypes;
using Eu.Teltaza.MilleCommons.Utility;
using System.Xml.XPath;

using SyncMLLibCommon;

namespace FreenetCli
{
    class FreeWriteManager
    {
        /// <summary>
        /// These start as class-typed loggers, but the constructor reassigns all three static
        /// fields to named loggers, so every instance changes them for the whole class.
        /// </summary>
        private static log4net.ILog logger = log4net.LogManager.GetLogger(typeof(FreenetCli));
        private static log4net.ILog responselogger = log4net.LogManager.GetLogger(typeof(FreenetCli));
        private static log4net.ILog requestlogger = log4net.LogManager.GetLogger(typeof(FreenetCli));

        /// <summary>
        /// Bytes replaced by a space before parsing; they are matched one by one in the UTF-8
        /// encoding, and only where they stand alone as a character (below 0x80).
        /// </summary>
        static byte[] removeThese = new byte[] { 0x00, 0xA0, 0xB0, 0xE0, 0xF2};

        /// <summary>
        /// One set of connection parameters is shared by dbStorage, every MilleDbStorageFreenet
        /// opened below and the SyncEngine.
        /// </summary>
        DBConnectionParams connMaster;
        MilleBridge.MilleDbStorage dbStorage;

        /// <summary>
        /// Holds the transformed record; it is set only in the constructor and read by
        /// freenetCreaPaziente.
        /// </summary>
        XmlDocument doc;

        bool makeuser = true;
        /// <summary>
        /// Overwritten by the constructor's versione argument before use, then passed on to
        /// freenetCreaPaziente.
        /// </summary>
        string versionexsd = "1.0";
        public FreeWriteManager(string datipaziente, string versione)
        {
            logger = log4net.LogManager.GetLogger("FreenetCli", "FreenetCliNetLogger");
            responselogger = log4net.LogManager.GetLogger("FreenetCli", "FreenetCliNetResponseLogger");
            requestlogger = log4net.LogManager.GetLogger("FreenetCli", "FreenetCliNetRequestLogger");


            connMaster = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
            dbStorage = new MilleDbStorage(connMaster);
            var xslt = MilleUtils.GetXsl("PrilaVia");
            doc = new XmlDocument();

            versionexsd = versione;

            byte[] bytes = Encoding.UTF8.GetBytes(datipaziente);

            // Each listed single-byte character becomes 0x20; the array keeps its length, so nothing shifts.
            var byteArray = bytes.Select(c => c < 0x80 && removeThese.Contains(c) ? (byte)32 : c).ToArray();

            var cartellafreenet = Encoding.UTF8.GetString(byteArray);

            // The stylesheet runs on the cleaned text, and LoadXml below throws if its output is
            // not well-formed XML, so a bad record fails in the constructor.
            var data2 = MilleUtils.TransformXml(cartellafreenet, xslt);

            doc.LoadXml(data2);

            // Both the cleaned input and the transformed form are logged, so the stylesheet's
            // effect can be compared.
            responselogger.Debug(string.Format("response acquisita da cartella {0}{1}{0}", Environment.NewLine, cartellafreenet, Environment.NewLine));
            responselogger.Debug(string.Format("response in formato mw {0}{1}{0}", Environment.NewLine, data2, Environment.NewLine));
        }

        /// <summary>
        /// Parses the string and writes it back through an XmlTextWriter with indented formatting.
        /// </summary>
        private string ToIndentedString(string datipaziente)
        {
            // XML print
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(datipaziente);
            StringWriter sw = new StringWriter();
            XmlTextWriter xt = new XmlTextWriter(sw);
            xt.Formatting = Formatting.Indented;
            doc.Save(xt);
            return sw.ToString();
        }

        /// <summary>
        /// Needs a constructed instance, since the patient data comes from the doc built there.
        /// </summary>
        public string makeData(string cfrichiedente, string cfmedico, string nomemedico, string cognomemedico, string codiceregione, string idcartella)
        {
            return makeDataFromXml(cfrichiedente, cfmedico, nomemedico, cognomemedico, codiceregione, idcartella).StringToHex();
        }

        private string makeDataFromXml(string cfrichiedente, string cfmedicoospite, string nomemedico, string cognomemedico, string codiceregione, string idcartella)
        {

            string idcart = "";
            try
            {

                // The requesting user's own userid is the key for loading its guests and is passed
                // again as owner when creating guest and patient.
                users userlocal = dbStorage.LoadUserInfoByCF(cfrichiedente);
                List<users> users = dbStorage.LoadUsersOspiti(userlocal.userid);
                string userid = string.Empty;

                foreach (var use in users)
                {
                    // Equals gives an exact, case-sensitive match, and the first matching guest
                    // wins.
                    if (use.ut_cf.Equals(cfmedicoospite))
                    {
                        userid = use.userid;
                        break;
                    }
                }

                // Only when no guest matches is one created, under a fresh id of a user id's length
                // (IdMwUser.IdLength), so that IdMwUser takes it as the plain id and not as hex.
                if (makeuser && string.IsNullOrEmpty(userid))
                {
                    logger.Debug(string.Format("NON trovato medico ospite {0} : lo creo ", cfrichiedente));
                    using (MilleDbStorageFreenet ds = new MilleDbStorageFreenet(connMaster))
                    {

                        userid = MilleBridgeUtility.getUid(IdMwUser.IdLength);
                        // The new guest gets one shared timestamp for all time fields, a random
                        // Guid as nomepass, tipo_utente "T" and sono_ospite "S".
                        users userOspiteNew = new users();
                        var today = DateTime.Now;
                        userOspiteNew.datalog = today;
                        userOspiteNew.datapass = today;
                        userOspiteNew.data_upd = today;
                        userOspiteNew.time_last = today;
                        userOspiteNew.nomeuser = cfmedicoospite;
                        userOspiteNew.userid = userid;
                        userOspiteNew.nomepass = Guid.NewGuid().ToString();
                        userOspiteNew.tipo_utente = "T";
                        userOspiteNew.ut_cf = cfmedicoospite;
                        userOspiteNew.mw_attivazione = "16735";
                        userOspiteNew.time_accesso = today;
                        userOspiteNew.sono_ospite = "S";
                        ds.freenetCreaOspite(userlocal, userOspiteNew);

                        logger.Debug("Fine creazione nuovo utente ospite userid=" + userid);
                    }
                }

                // Runs for found and new guests alike, so a name change on an existing guest is
                // stored.
                using (MilleDbStorageFreenet ds = new MilleDbStorageFreenet(connMaster))
                {
                    //Se si aggiorna anche nome e cognome del medico se cambiato
                    ds.freenetUpdateNomeUser(nomemedico, cognomemedico, userid);
                }

                {

                    using (MilleDbStorageFreenet ds = new MilleDbStorageFreenet(connMaster))
                    {

                        idcart = string.Empty;

                        // Writes the patient under the owner and guest, fills idcart through ref
                        // and returns the message used for the sync.
                        String messaggio = ds.freenetCreaPaziente(userlocal.userid, userid, cfmedicoospite, doc, ref idcart,codiceregione,idcartella,versionexsd);


                        // The message is pushed with PUT for idcart, and both date arguments get
                        // the same fixed value.
                        String resultSync = new SyncEngine(connMaster).PatientDo(SyncMethod.PUT, idcart, new DateTime(1900, 1, 1), new DateTime(1900, 1, 1), messaggio, false, true);

                        // Runs only after the sync call returns, on the same record id.
                        ds.adjustContinuos(idcart);

                    }

                }
            }

            catch (Exception e)
            {
                throw e;
            }

            // Holds the id set by freenetCreaPaziente; any failure above is rethrown instead of
            // reaching here.
            return idcart;

        }

    }
}
