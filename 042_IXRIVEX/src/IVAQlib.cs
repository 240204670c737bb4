/*
 * Wraps one session with the host clinical client and exposes the indicator calculation, its XML
 * export and XSLT rendering, plus queries for care-pathway records. Each constructor calls
 * SetupLogging first and then picks a data source. The username/password form logs in to the
 * global client and owns that session. The client form uses a caller's client without owning it.
 * The connection-parameter form only serves the PDTA queries. Results flow from GetIxrivexResults
 * into GetIxrivexXML and then TransformXML, which the caller must invoke in that order. Every
 * public method logs a failure and rethrows it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using Elvetia.Log;



using Utility;
using log4net;
using Mvp.Xml.Common.Xsl;
using DAO;
using IXRIVEX.Resources;
using IXRIVEX.IVAQfunc;
using System.Xml.Serialization;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using System.Xml.XPath;
using System.Xml.Xsl;
using Beans;

using Stats = IXRIVEX.Resources.IXRIVEXStats;
namespace IXRIVEX
{
    /// <summary>
    /// Entry point for computing, exporting and transforming the IXRIVEX and for listing care-pathway
    /// records. The three constructors set different connection modes.
    /// </summary>
    public class IVAQlib
    {

        /// <summary>
        /// Static, so it is shared by all instances; every constructor reassigns it through
        /// SetupLogging.
        /// </summary>
        static private log4net.ILog Log;

        /// <summary>
        /// Null means no usable session: the calculation then throws, and the PDTA methods fall
        /// back to the connection parameters.
        /// </summary>
        private Elvetia.Millewin.Contract.IMillewin _million;
        /// <summary>
        /// Read only by the PDTA methods, and only when no client session is present.
        /// </summary>
        private Utility.DBConnectionParams _dBConnectionParams;
        /// <summary>
        /// True only in the login constructor, so disconnetti ends the client session only when
        /// this class opened it; a caller's client is merely dropped.
        /// </summary>
        private bool _fm;
        public IVAQlib(string username, string password)
        {
            SetupLogging();
            _million = null;
            // Init runs before the installed check and the global instance lookup below.
            Elvetia.Millewin.Contract.Utils.Init(new DAO.Millewin.Millewin());
            // Set before the try so that the failure path's disconnetti also ends a half-opened
            // global session.
            _fm = true;
            try
            {
                if (Elvetia.Millewin.Contract.Globals.MillewinInstalled)
                {
                    _million = Elvetia.Millewin.Contract.Globals.Millewin;
                    // Connetti throws on a rejected login, so only empty credentials reach the
                    // "Login fallita" branch.
                    if (!Connetti(username, password))
                    {
                        disconnetti();
                        throw new Exception("Login fallita");
                    }
                }
                else
                {
                    throw new Exception("Millewin non installato");
                }

            }
            catch (Exception e)
            {
                // Both the not-installed case and any login failure end here, so construction
                // always fails with the logged exception; a second disconnetti after a failed
                // login finds _million null and does nothing.
                disconnetti();
                Log.Error(this, e);
                throw e;
            }
        }

        /// <summary>
        /// Stores the caller's client as the session; _fm false keeps disconnetti from closing it.
        /// </summary>
        public IVAQlib(Elvetia.Millewin.Contract.IMillewin m)
        {
            SetupLogging();
            _million = m;
            _dBConnectionParams = null;
            _fm = false;
        }

        /// <summary>
        /// This mode leaves _million null, so GetIxrivexResults and GetIxrivexXML without a doctor will
        /// throw; only the PDTA methods work here.
        /// </summary>
        public IVAQlib(Utility.DBConnectionParams pars)
        {
            SetupLogging();
            // The PDTA methods test _million first, so in this mode they always take the
            // connection-parameter path.
            _dBConnectionParams = pars;
            _fm = false;
        }

        private void SetupLogging()
        {
            // Resolved from the application base directory, not the working directory, so the
            // config is found wherever the process is started from.
            var currdir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pars");

            var fn = Path.Combine(currdir, "setting.log4net.cfg.xml");

            // Runs again on every construction, re-registering the same config file.
            Elvetia.Log.LoggerManager.AddToLogger("Elvetia.Blob", new FileInfo(fn));
            Log = log4net.LogManager.GetLogger(typeof(IVAQlib));
        }

        /// <summary>
        /// controlla se le credenziali sono valide
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private bool Connetti(string username, string password)
        {
            // Null or empty credentials return false without contacting the client.
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
            {
                return false;
            }

            // Both credentials pass through esa2string before they reach the login manager.
            username = Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.esa2string(username);
            password = Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.esa2string(password);

            bool res = false;
            string result = string.Empty;

            try
            {
                // The login manager is disposed as soon as the check is done.
                using (var lm = new LoginManager(_million))
                {
                    res = lm.bAccept(username, password, ref result, null);
                }

                // A rejection throws with the message bAccept wrote into result, so past this
                // point the method never returns false.
                if (!res)
                {
                    throw new Exception(result);
                }
            }
            catch (Exception e)
            {
                Log.Error(this, e);
                throw e;
            }
            return res;
        }

        /// <summary>
        /// disconnette l'utente corrente
        /// </summary>
        public void disconnetti()
        {
            // Errors from the client's Disconnetti are logged and swallowed, and the reference is
            // cleared either way.
            try
            {
                if (_million != null && _fm)
                {
                    _million.Disconnetti();
                }
            }
            catch (Exception e)
            {
                Log.Error("disconnetti (lancio exception)", e);
            }
            // With the reference cleared, later calculation calls throw and PDTA calls switch to
            // the connection parameters.
            _million = null;
        }

        /// <summary>
        /// calcola e restituisce l'IXRIVEX
        /// </summary>
        /// <returns></returns>
        public IXRIVEXResults GetIxrivexResults(DateTime dataEstrazione)
        {
            // Needed in the connection-parameter mode and after disconnetti.
            if (_million == null)
            {
                throw new Exception("Millewin non inizializzato");
            }
            try
            {
                // The data reader over the session yields the stats for the date, and those feed
                // the indicator calculator; both calls receive the same empty second argument.
                IXRIVEXData dt = new IXRIVEXData(_million);
                IXRIVEXIndicatori ind = new IXRIVEXIndicatori(dt.GetIXRIVEXStats(dataEstrazione, ""));
                // The patient count for the same date goes into the results through the
                // two-argument GetResults, and two-decimal rounding is always requested.
                int numeroAssistiti = dt.GetPazientiTotali(dataEstrazione, "");
                return ind.GetResults(numeroAssistiti, true);
            }
            catch (Exception e)
            {
                Log.Error(this, e);
                throw e;
            }
        }


        /// <summary>
        /// restituisce il documento dell'IXRIVEX
        /// </summary>
        /// <returns></returns>
        public XmlDocument GetIxrivexXML(IXRIVEXResults res, DateTime dataEstrazione, Beans.IUser medico = null)
        {


            try
            {
                // Either a session or an explicit doctor is required, and an explicit doctor takes
                // precedence over the session user.
                if (_million == null && medico == null)
                {
                    throw new Exception("Millewin non inizializzato e medico nullo");
                }

                if (medico == null)
                    medico = _million.User;

                // The count comes from res.NumeroAssistiti, which only the two-argument GetResults
                // sets.
                IXRIVEXSerializer ser = new IXRIVEXSerializer(res, medico, res.NumeroAssistiti);
                return ser.Serialize(dataEstrazione);
            }
            catch (Exception e)
            {
                Log.Error(this, e);
                throw e;
            }
        }

        /// <summary>
        ///converte il documento xml in una stringa di testo
        /// </summary>
        /// <param name="doc">documento xml dell'IXRIVEX</param>
        /// <param name="completePathXslt">percorso completo del'xlst da utilizzare per la trasformazione</param>
        /// <returns></returns>
        public string TransformXML(XmlDocument doc, string completePathXslt)
        {

            try
            {
                MvpXslTransform xslT = new MvpXslTransform();
                // The stylesheet is loaded from disk on every call.
                xslT.Load(completePathXslt);

                Stream mem = new MemoryStream();
                // The transform writes into memory, and the whole buffer is read back from
                // position zero.
                xslT.Transform(new XmlInput(doc), null, new XmlOutput(mem));
                byte[] buffer = new byte[mem.Length];
                mem.Position = 0;
                mem.Read(buffer, 0, (int)mem.Length);
                // The bytes are decoded as UTF-8 whatever encoding the stylesheet's output
                // declares.
                string s = System.Text.Encoding.UTF8.GetString(buffer);
                mem.Close();
                mem.Dispose();
                return s;
            }
            catch (Exception e)
            {
                Log.Error(this, e);
                throw e;
            }
        }

        /// <summary>
        /// restituisce l'elenco dei pdta inseriti fino alla data passata come parametro
        /// </summary>
        /// <param name="dataEstrazione"></param>
        /// <returns></returns>
        public List<Beans.PDTA> GetPdta2(DateTime dataEstrazione, string idMedico)
        {
            try
            {
                // A session takes precedence even when connection parameters were also supplied.
                if (_million != null)
                {
                    //se non è stato passato l'id del medico allora viene considerato quello corrente

                    if (string.IsNullOrEmpty(idMedico))
                        idMedico = _million.User.IdMw.IdStr;

                    // The session path passes only the doctor id and the end date.
                    PDTAdata pd1 = new PDTAdata(_million);
                        return pd1.EstraiDati2(idMedico, dataEstrazione);
                }
                else if (_dBConnectionParams != null)
                {

                    // Without a session no current user exists, so idMedico is passed through as
                    // given, even if empty.
                    PDTAdata pd = new PDTAdata(_dBConnectionParams);
                    // The start of the range is a fixed constant here, not a caller value.
                    return pd.EstraiDatiFast(idMedico, new DateTime(2015, 01, 01), dataEstrazione);
                }
                else
                {
                    // Reached only in the connection-parameter constructor with null parameters,
                    // or after disconnetti in the other modes when no parameters were set.
                    throw new Exception("Parametri (Millewin, DatiDiConnessione) non inseriti");
                }
            }
            catch (Exception ex)
            {
                Log.Error(this, ex);
                throw ex;
            }
        }
        /// <summary>
        /// restituisce l'elenco dei pdta inseriti nell'intervallo di date passato come parametro
        /// </summary>
        /// <param name="dataEstrazioneDa"></param>
        /// <param name="dataEstrazioneA"></param>
        /// <returns></returns>
        public List<Beans.PPIP> GetPdta(DateTime dataEstrazioneDa, DateTime dataEstrazioneA, List<string> accertamenti, string idMedico)
        {
            try
            {
                if (_million != null)
                {
                    //se non è stato passato l'id del medico allora viene considerato quello corrente

                    if (string.IsNullOrEmpty(idMedico))
                        idMedico = _million.User.IdMw.IdStr;

                    // Both paths receive the same range, test list and doctor id; they differ in
                    // data source and in EstraiDati versus EstraiDatiFast.
                    PDTAdata pd1 = new PDTAdata(_million);
                    return pd1.EstraiDati(dataEstrazioneDa, dataEstrazioneA, accertamenti, idMedico);
                }
                else if (_dBConnectionParams != null)
                {
                    // Here too idMedico gets no default.
                    PDTAdata pd = new PDTAdata(_dBConnectionParams);
                    return pd.EstraiDatiFast(dataEstrazioneDa, dataEstrazioneA, accertamenti, idMedico);
                }
                else
                {
                    throw new Exception("Parametri (Millewin, DatiDiConnessione) non inseriti");
                }
            }
            catch (Exception ex)
            {
                Log.Error(this, ex);
                throw ex;
            }
        }
    }
}
