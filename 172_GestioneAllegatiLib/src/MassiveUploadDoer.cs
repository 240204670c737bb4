/*
 * Runs a batch upload of attachments described by an XML file. The run method reads the doctor id,
 * the caller name, a message-box flag and a list of patients, each holding attachment records, and
 * gives every record to an IdeUploadManager built for that doctor. The manager is initialised
 * first, then receives each attachment, and it is told to process the batch only if it accepted at
 * least one. Nothing is sent when the manager reports cloud as disabled.
 */
using System;
using System.IO;
using log4net;
using System.Xml;
using Eu.Teltaza.MilleCommons.Beans;

namespace GestioneAllegatiLib
{
    public class MassiveUploadDoer
    {
        private ILog logger;

        /// <summary>
        /// Loads the log4net configuration from LogCfg\GestioneAllegati.log.xml under the
        /// application base directory, but only when no configuration is loaded yet, so a host that
        /// is already configured keeps its settings; any exception is swallowed.
        /// </summary>
        public MassiveUploadDoer()
        {
            try
            {
                string path1 = System.IO.Path.Combine(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogCfg"), "GestioneAllegati.log.xml");
                if (File.Exists(path1))
                {
                    if (!LogManager.GetRepository().Configured)
                    {
                        log4net.Config.XmlConfigurator.Configure(new FileInfo(path1));
                    }
                    logger = LogManager.GetLogger(typeof(MassiveUploadDoer));
                }
                else
                {
                    logger = LogManager.GetLogger(typeof(MassiveUploadDoer));
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Returns false only when the file does not exist; a disabled cloud or a batch with no
        /// accepted attachments still returns true. Malformed XML, a missing element or attribute,
        /// or a non-numeric numero throws out of this method, since it catches nothing.
        /// </summary>
        public bool run(string filenamepath)
        {
            bool ret = true;
            if (File.Exists(filenamepath))
            {
                XmlDocument xml = new XmlDocument();
                xml.Load(filenamepath);

                string sMedico = xml.DocumentElement.SelectSingleNode("/args/idmedico").InnerText;
                string sCaller = xml.DocumentElement.SelectSingleNode("/args/namecaller").InnerText;
                // The comparison ignores case: "true" or "True" turns message boxes on, and any
                // other text turns them off.
                bool bShowMessageBox   = xml.DocumentElement.SelectSingleNode("/args/showmessagebox").InnerText.ToUpper().Equals("TRUE") ? true : false; 
                XmlNode ndPazienti = xml.DocumentElement.SelectSingleNode("/args/pazienti");
                IdeUploadManager manager = new IdeUploadManager(sMedico);
                if (manager.CloudEnabled)
                {
                    manager.InizializzaAllegatiDaInviare(sCaller, bShowMessageBox);
                    int numeroAllegati = 0;
                    foreach (XmlNode ndPaziente in ndPazienti.ChildNodes)
                    {
                        string sCodicePaziente = Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.HexToString(ndPaziente.Attributes["codicepaziente"].Value);
                        foreach (XmlNode ndFascicolo in ndPaziente.ChildNodes)
                        {
                            string sIdFascicolo = ndFascicolo.Attributes["rowid"].Value;
                            string tipo = ndFascicolo.Attributes["tipo"].Value.ToLower();
                            string numero = ndFascicolo.Attributes["numero"].Value.ToLower();

                            string sIdAllegato = Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.HexToString(sIdFascicolo);
                            int nTipo = 0;
                            // An empty numero gives type number 0, while "3" gives 3.
                            if (!string.IsNullOrEmpty(numero))
                            {
                                nTipo = int.Parse(numero);
                            }
                            if (manager.AggiungiAllegatoDaInviare(sCodicePaziente, sIdAllegato, tipo, nTipo, sCaller, bShowMessageBox,""))
                            {
                                numeroAllegati++;
                            }
                        }
                    }
                    if (numeroAllegati > 0)
                    {
                        manager.ProcessaAllegatiDaInviare(sCaller, bShowMessageBox,true,false);
                    }
                }
            }
            else
            {
                string sMsg = string.Format("File {0} non trovato ", filenamepath);
                logger.Error(sMsg);
                ret = false;
            }
            return ret;
        }


    }
}
