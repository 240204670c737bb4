/*
 * Keeps a per-doctor store of NRE batches and hands out their codes one at a time. Batches enter
 * in three ways. PrendiLottoSAC validates its inputs, gets a client for the region and stores each
 * receipt through AggiungiLotto; callers can also use AggiungiLotto or AggiungiLottoTrust
 * directly. AggiungiLotto checks the batch shape with CheckLotto, fits the protocol range with
 * CheckMinMaxProtocollo and builds the first code with CalcolaNre before inserting. DammiNre
 * serves a cached code first; otherwise it takes the code for a batch's current protocol and
 * advances the batch. Most failures reach callers as LottiNreException with a LOTTI_ERR code,
 * which GetInfoErrore turns into user text.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using Elvetia.LottiNre.RichiestaLottoServiceReference;
using log4net;
using System.IO;
using DAO.Millewin;
using Elvetia.LottiNre.regionalizzazioni;
using Elvetia.Log;

namespace Elvetia.LottiNre
{
    public class LottiNreManager : ILottiNREManager
    {
        /// <summary>
        /// Static and reassigned by every constructor, so all instances log through whichever
        /// logger was set last. CheckMinMaxProtocollo and AggiungiLotto log through it, so a
        /// constructor must have run first.
        /// </summary>
        private static ILog logger;

        private LottiNreDao dao;
        /// <summary>
        /// Codes carried by LottiNreException. Zero means success and every failure is negative.
        /// </summary>
        public const int LOTTI_ERR_OK = 0;
        public const int LOTTI_ERR_SQL = -1;
        public const int LOTTI_ERR_DATI_KO = -2;
        public const int LOTTI_ERR_MINMAX_KO = -3;
        public const int LOTTI_ERR_SPOSTATO_DB = -4;
        public const int LOTTI_ERR_INIT_DB_FAIL = -5;
        public const int LOTTI_ERR_NOT_FOUND = -6;
        public const int LOTTI_ERR_CANNOT_DELETE = -7;
        public const int LOTTI_ERR_HTTP = -8;
        public const int LOTTI_ERR_SOAP = -9;

        /// <summary>
        /// No method in this class throws these service codes; GetInfoErrore only translates them.
        /// -16 matches no branch there, so it gets the unknown-error text.
        /// </summary>
        public const int LOTTI_ERR_SERV_NON_RAGG = -10;
        public const int LOTTI_ERR_SERV_NON_RAGG_TIMEOUT = -11;
        public const int LOTTI_ERR_SERV_CRED_NOT_VALID = -12;
        public const int LOTTI_ERR_SERV_AUTHENTICATION_ERROR = -13;
        public const int LOTTI_ERR_SERV_PASSW_EXPIRED = -14;
        public const int LOTTI_ERR_SERV_USER_DISABLED = -15;
        public const int LOTTI_ERR_SERVIZIO = -16;
        public const int LOTTI_ERR_SERV_USER_INVALID = -17;
        /// <summary>
        /// Thrown by PrendiLottoSAC when the password equals the marker "_BLOCKED", before any
        /// network call.
        /// </summary>
        public const int LOTTI_ERR_BLOCK_CRED = -18;

        #region msg_error_FINANZE_SANITARIO
        /// <summary>
        /// Default texts for the service codes, returned by GetInfoErrore when the settings do not
        /// select the alternate project.
        /// </summary>
        public const string MSG_SERV_NON_RAGG = "Servizio Ricezione lotti NRE non raggiungibile.\nSe la Connessione ad Internet è attiva contattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema";
        public const string MSG_SERV_NON_RAGG_TIMEOUT = "Servizio Ricezione lotti NRE non raggiungibile per Timeout.\nSe la Connessione ad Internet è attiva contattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema";
        public const string MSG_SERV_CRED_NOT_VALID = "Problemi con le credenziali SOGEI (utente errato, password errata, utente inesistente)\nVerificare le credenziali di accesso sul Portale Tessera Sanitaria ed eventualmente contattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema";
        public const string MSG_SERV_AUTHENTICATION_ERROR = "Errore nella modalità di autenticazione";
        public const string MSG_SERV_PASSW_EXPIRED = "Password scaduta\n Rinnovare le credenziali sul Portale Tessera Sanitaria o contattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema";
        public const string MSG_SERV_USER_DISABLED = "Utente disabilitato dal sistema TS.\nContattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema";
        public const string MSG_SERV_USER_INVALID = "Utente non valido (non presente) dal sistema TS.\nContattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema";

        #endregion
        #region msg_error_DEMAT_PAB

        /// <summary>
        /// Private alternates that GetInfoErrore returns instead of the public texts above when the
        /// alternate project is active.
        /// </summary>
        private const string MSG_SERV_NON_RAGG_EVRALIA = "Servizio Ricezione lotti NRE non raggiungibile.";
        private const string MSG_SERV_NON_RAGG_TIMEOUT_EVRALIA = "Servizio Ricezione lotti NRE non raggiungibile per Timeout.";
        private const string MSG_SERV_AUTHENTICATION_ERROR_EVRALIA = "Errore nella modalità di autenticazione: verificare che le credenziali DEMAT EVRALIA siano correttamente valorizzate.";
        private const string MSG_SERV_CRED_NOT_VALID_EVRALIA = "Problemi con le credenziali DEMAT EVRALIA (utente errato, password errata, utente inesistente)";
        private const string MSG_SERV_PASSW_EXPIRED_EVRALIA = "Password DEMAT EVRALIA scaduta.\n\nControllare e rinnovare la password";
        private const string MSG_SERV_USER_DISABLED_EVRALIA = "Utente disabilitato.";
        private const string MSG_SERV_USER_INVALID_EVRALIA = "Utente non valido (non presente).";
        #endregion
        /// <summary>
        /// Uses the caller's DAO as given and runs no CheckDb. Nome and Path stay null, so
        /// GetConnection plays no part. The logger always comes from logCfg/LottiNRE.log.xml under
        /// the application base directory.
        /// </summary>
        public LottiNreManager(LottiNreDao dao)
        {
            // *** INIT LOGGER LOTTINRE ***
            String pathLoggerLottiNRE = System.IO.Path.Combine(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg"), "LottiNRE.log.xml");
            LoggerManager.AddToLogger("LottiNRE", new FileInfo(pathLoggerLottiNRE));
            LottiNreManager.logger = LogManager.GetLogger("LottiNRE", "LottiLogger");

            this.dao = dao;
        }

        /// <summary>
        /// Builds its own SQLite DAO. The file comes from Nome and Path through GetConnection, and
        /// the nome argument also picks the logger configuration.
        /// </summary>
        public LottiNreManager(string nome, string path, bool bCheckDb = true)
        {
            // *** INIT LOGGER LOTTINRE ***
            String suffixName = string.IsNullOrEmpty(nome) ? "LottiNRE" : "LottiNRC";
            String pathLoggerLottiNRE = System.IO.Path.Combine(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg"), suffixName + ".log.xml");
            LoggerManager.AddToLogger(suffixName, new FileInfo(pathLoggerLottiNRE));
            LottiNreManager.logger = LogManager.GetLogger(suffixName, "LottiLogger");

            // Must precede GetConnection below, which reads these two properties to build the
            // connection string.
            this.Nome = nome;
            this.Path = path;

            this.dao = new LottiNreDao("System.Data.SQLite", this.GetConnection());
            // A CheckDb failure becomes LOTTI_ERR_INIT_DB_FAIL with only its message kept. Pass
            // false to skip the check.
            if (bCheckDb)
            {
                try
                {
                    this.dao.CheckDb();
                }
                catch (Exception ex)
                {
                    throw new LottiNreException(LOTTI_ERR_INIT_DB_FAIL, ex.Message);
                }
            }
        }


        [Obsolete("Usare PrendiLottoSAC con parametro aggiuntivo bool isNRC")]
        public void PrendiLottoSAC(string cfMedico, string codRegione, string identificativoLotto, string url, string user, string pwd)
        {
            // Delegates with no client certificate and isNRC false.
            this.PrendiLottoSAC(cfMedico, codRegione, identificativoLotto, url, user, pwd, null, false);
        }

        /// <summary>
        /// Checks its inputs in a fixed order (doctor, region, identifier, user, password, blocked
        /// marker), so the first empty value decides the message. Url and certificate are not
        /// checked here. Each receipt is stored with protocol bounds 0 and 0, which
        /// CheckMinMaxProtocollo widens to the full range CheckLotto allows.
        /// </summary>
        public void PrendiLottoSAC(string cfMedico, string codRegione, string identificativoLotto, string url, string user, string pwd, X509Certificate2 SSLClientCertificate, bool isNRC)
        {
            if (string.IsNullOrEmpty(cfMedico))
            {
                throw new LottiNreException(LOTTI_ERR_DATI_KO, "Codice Fiscale Medico Vuoto!");
            }
            if (string.IsNullOrEmpty(codRegione))
            {
                throw new LottiNreException(LOTTI_ERR_DATI_KO, "Codice Regione Vuoto!");
            }
            if (string.IsNullOrEmpty(identificativoLotto))
            {
                throw new LottiNreException(LOTTI_ERR_DATI_KO, "Identificativo Lotto Vuoto!");
            }
            if (string.IsNullOrEmpty(user))
            {
                throw new LottiNreException(LOTTI_ERR_DATI_KO, "Nome Utente Vuoto!");
            }
            if (string.IsNullOrEmpty(pwd))
            {
                throw new LottiNreException(LOTTI_ERR_DATI_KO, "Password Vuota!");
            }
            if ("_BLOCKED".Equals(pwd))
            {
                throw new LottiNreException(LOTTI_ERR_BLOCK_CRED, "Credenziali bloccate!");
            }
            LottoRicevutaNRE ricevuta = null;
            // Proxy settings come from the properties at call time. A null client throws a plain
            // Exception rather than LottiNreException, so handlers that catch only
            // LottiNreException do not see it.
            IGetLotto getLotto = GetLottoFactory.GetLottiClient(codRegione, url, SSLClientCertificate, isNRC);

            if (getLotto == null)
            {
                throw new Exception("Regione non gestita");
            }

            int numeroLottiPresi = 1;

            // The factory may rewrite the identifier and sets, through the out parameter, how many
            // requests to make, replacing the initial 1.
            identificativoLotto = GetLottoFactory.GetInfoForLottiRequest(codRegione, identificativoLotto, isNRC, out numeroLottiPresi);

            // Each pass sends the same request and inserts its receipt. If a later pass throws,
            // batches stored by earlier passes stay in the store.
            for (int i = 0; i < numeroLottiPresi; i++)
            {
                ricevuta = getLotto.PrendiLotto(cfMedico, codRegione, identificativoLotto, user, pwd,
                                                     this.ProxyServer, this.ProxyUser, this.ProxyPassword);

                // The batch date is the local time of the fetch, not a value from the receipt.
                this.AggiungiLotto(cfMedico, DateTime.Now, ricevuta.CodRegione, ricevuta.CodRagLotto, ricevuta.IdentificativoLotto, ricevuta.CodLotto,
                                    0, 0);
            }            
        }
        
        /// <summary>
        /// Validation runs before any database access. CheckLotto gives the bounds and count for
        /// the identifier, and CheckMinMaxProtocollo fills or limits the caller's bounds and
        /// recomputes totNre. Only then is the first code built from minProtocollo. Example:
        /// identifier "1", a six-digit code and bounds 0, 0 give range 0..999, totNre 1000, and an
        /// Nre ending in "000".
        /// </summary>
        public void AggiungiLotto(string cfMedico, DateTime data, string codRegione, string codRagLotto,
                                              string identificativoLotto, string codLotto,
                                              int minProtocollo, int maxProtocollo)
        {
            int minProt = 0;
            int maxProt = 0;
            int totNre = 0;
            if (!this.CheckLotto(codRegione, codRagLotto, identificativoLotto, codLotto, out minProt, out maxProt, out totNre))
            {
                throw new LottiNreException(LOTTI_ERR_DATI_KO, "Dati Lotto non congruenti");
            }
            // verifica minmax protocollo
            if (!this.CheckMinMaxProtocollo(ref minProtocollo, ref maxProtocollo, ref totNre, minProt, maxProt))
            {
                // The text lists the caller's min, max and totNre, then the batch min and max. The
                // first three already hold the values CheckMinMaxProtocollo adjusted.
                throw new LottiNreException(LOTTI_ERR_MINMAX_KO, "Dati Min e Max protocollo non congruenti "
                                                               + minProtocollo.ToString() + " - "
                                                               + maxProtocollo.ToString() + " - "
                                                               + totNre.ToString() + " - "
                                                               + minProt.ToString() + " - "
                                                               + maxProt.ToString());
            }
            string nre = this.CalcolaNre(codRegione, codRagLotto, identificativoLotto, codLotto, minProtocollo);
            // Only the insert sits in this try, so validation errors above keep their own codes. A
            // database failure is logged and rethrown as LOTTI_ERR_SQL.
            try
            {
                Lotto lotto = new Lotto();

                lotto.Cf = cfMedico;
                lotto.Data = data;
                lotto.CodRegione = codRegione;
                lotto.CodRagLotto = codRagLotto;
                lotto.IdentificativoLotto = identificativoLotto;
                lotto.CodLotto = codLotto;

                lotto.MinProtocollo = minProtocollo;
                lotto.MaxProtocollo = maxProtocollo;
                lotto.Nre = nre;
                lotto.TotNre = totNre;
                // A new batch has issued nothing yet. Nre holds the code for minProtocollo while
                // Protocollo is 0, and DammiNre raises it to MinProtocollo on first use.
                lotto.N = 0;
                lotto.Protocollo = 0;

                this.dao.InsertLotto(lotto);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw new LottiNreException(LOTTI_ERR_SQL, ex.Message);
            }
        }

        /// <summary>
        /// Stores the caller's values as given, with no CheckLotto, range check or code
        /// computation. It skips the insert without error when a batch with the same doctor, codes
        /// and minProtocollo exists. Any failure, including in the existence check, becomes
        /// LOTTI_ERR_SQL.
        /// </summary>
        public void AggiungiLottoTrust(string cfMedico, DateTime data, string codRegione, string codRagLotto,
                                              string identificativoLotto, string codLotto,
                                              int minProtocollo, int maxProtocollo,
                                              int TotNRE, int N, int Protocollo, string NRE)
        {
            try
            {
                if (!this.dao.EsisteLotto(cfMedico, codRegione, codRagLotto, identificativoLotto, codLotto,
                     minProtocollo))
                {
                    Lotto lotto = new Lotto();

                    lotto.Cf = cfMedico;
                    lotto.Data = data;
                    lotto.CodRegione = codRegione;
                    lotto.CodRagLotto = codRagLotto;
                    lotto.IdentificativoLotto = identificativoLotto;
                    lotto.CodLotto = codLotto;

                    lotto.MinProtocollo = minProtocollo;
                    lotto.MaxProtocollo = maxProtocollo;
                    lotto.Nre = NRE;
                    lotto.TotNre = TotNRE;
                    lotto.N = N;
                    lotto.Protocollo = Protocollo;

                    this.dao.InsertLotto(lotto);
                }
            }
            catch (Exception ex)
            {
                throw new LottiNreException(LOTTI_ERR_SQL, ex.Message);
            }
        }

        /// <summary>
        /// Adds one code to the doctor's cache unless it is already there. Only Cf, Data and Nre
        /// are set; the other Lotto fields keep their defaults. DammiNre takes cached codes before
        /// it touches any batch.
        /// </summary>
        public void AggiungiNreToCache(string cfMedico, DateTime data, string nre)
        {
            try
            {
                if (!this.dao.EsisteNreIntoCache(cfMedico, nre))
                {
                    Lotto lotto = new Lotto();

                    lotto.Cf = cfMedico;
                    lotto.Data = data;
                    lotto.Nre = nre;

                    this.dao.InsertLottoToCache(lotto);
                }
            }
            catch (Exception ex)
            {
                throw new LottiNreException(LOTTI_ERR_SQL, ex.Message);
            }
        }

        /// <summary>
        /// Passes the DAO result through and turns any failure into LOTTI_ERR_SQL.
        /// </summary>
        public List<Lotto> GetListaLottiValidi(string cfMedico)
        {
            try
            {
                return this.dao.GetListaLottiValidi(cfMedico);
            }
            catch (Exception ex)
            {
                throw new LottiNreException(LOTTI_ERR_SQL, ex.Message);
            }
        }

        public List<string> GetListaCodiciFiscali()
        {
            try
            {
                // Same wrapping as above: the DAO list is returned as is, and any failure becomes
                // LOTTI_ERR_SQL.
                return this.dao.GetListaCodiciFiscali();
            }
            catch (Exception ex)
            {
                throw new LottiNreException(LOTTI_ERR_SQL, ex.Message);
            }
        }

        /// <summary>
        /// Builds a summary of every stored batch of the doctor and counts the codes still
        /// available. The output is a root utente element with a CF attribute, holding one lotto
        /// element per batch with a valido attribute and its field elements. Example: TotNre 1000
        /// and N 998 add 2 to Rimaste and mark the batch valido="true".
        /// </summary>
        public InfoLotto GetInfoLotto(string cfMedico)
        {
            try
            {
                int rimaste = 0;
                XmlDocument doc = new XmlDocument();
                doc.LoadXml("<utente/>");
                XmlElement root = doc.DocumentElement;
                root.SetAttribute("CF", cfMedico);
                List<Lotto> l = this.dao.GetListaLotti(cfMedico);
                foreach (Lotto o in l)
                {
                    bool valido = (o.N < o.TotNre);
                    XmlElement lotto = doc.CreateElement("lotto");
                    // Only a batch whose N equals TotNre shows an empty NRE. A batch with N above
                    // TotNre keeps its NRE, is marked invalid and lowers rimaste by the excess.
                    if (o.N == o.TotNre)
                    {
                        o.Nre = "";
                    }
                    rimaste += (o.TotNre - o.N);
                    lotto.AppendChild(CreaElementoTesto(doc, "regione", o.CodRegione));
                    lotto.AppendChild(CreaElementoTesto(doc, "raggruppamento", o.CodRagLotto));
                    lotto.AppendChild(CreaElementoTesto(doc, "identificativo", o.IdentificativoLotto));
                    lotto.AppendChild(CreaElementoTesto(doc, "codice", o.CodLotto));
                    lotto.AppendChild(CreaElementoTesto(doc, "data", o.Data.ToString("yyyy-MM-dd hh:mm:ss")));
                    lotto.AppendChild(CreaElementoTesto(doc, "min", Convert.ToString(o.MinProtocollo)));
                    lotto.AppendChild(CreaElementoTesto(doc, "max", Convert.ToString(o.MaxProtocollo)));
                    lotto.AppendChild(CreaElementoTesto(doc, "totali", Convert.ToString(o.TotNre)));
                    lotto.AppendChild(CreaElementoTesto(doc, "erogati", Convert.ToString(o.N)));
                    lotto.AppendChild(CreaElementoTesto(doc, "NRE", o.Nre));
                    lotto.AppendChild(CreaElementoTesto(doc, "sDataUpd", o.DataUpd.ToString("yyyy-MM-dd hh:mm:ss")));
                    string xvalido = (valido == true) ? "true" : "false";
                    lotto.SetAttribute("valido", xvalido);
                    root.AppendChild(lotto);
                }
                InfoLotto infoLotto = new InfoLotto();
                infoLotto.Rimaste = rimaste;
                // InnerXml of a document built with LoadXml has no XML declaration, only the root
                // element and its children.
                infoLotto.Xml = doc.InnerXml;
                return infoLotto;

            }
            catch (Exception ex)
            {
                throw new LottiNreException(LOTTI_ERR_SQL, ex.Message);
            }
        }

        /// <summary>
        /// Looks a batch up by doctor, its four codes and minProtocollo. A LottiNreException passes
        /// through unchanged; any other exception is reported as LOTTI_ERR_CANNOT_DELETE, the same
        /// code EliminaLotto uses.
        /// </summary>
        public bool EsisteLotto(string cfMedico, string codRegione, string codRagLotto, string identificativoLotto,
                                string codLotto, int minProtocollo)
        {
            bool ret = false;
            try
            {
                ret = dao.EsisteLotto(cfMedico, codRegione, codRagLotto, identificativoLotto, codLotto, minProtocollo);
            }
            catch (LottiNreException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LottiNreException(LOTTI_ERR_CANNOT_DELETE, ex.Message);
            }

            return ret;
        }

        /// <summary>
        /// Finds the batch by doctor and its four codes, without protocol bounds, and deletes what
        /// the DAO returns.
        /// </summary>
        public void EliminaLotto(string cfMedico, string codRegione, string codRagLotto, string identificativoLotto,
                                 string codLotto)
        {
            try
            {
                Lotto lotto = this.dao.GetLotto(cfMedico, codRegione, codRagLotto, identificativoLotto, codLotto);
                if (lotto == null)
                {
                    throw new LottiNreException(LOTTI_ERR_NOT_FOUND, "Nessun lotto trovato!");
                }
                this.dao.DeleteLotto(lotto);
            }
            catch (LottiNreException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new LottiNreException(LOTTI_ERR_CANNOT_DELETE, ex.Message);
            }
        }

        /// <summary>
        /// A cached code is returned and removed from the cache. Otherwise the code comes from the
        /// batch the DAO picks for the doctor, and that batch advances by one. Example: Min 0,
        /// Protocollo 0, N 0 returns the code for protocol 0 and leaves N 1, Protocollo 1, Nre set
        /// to the code for 1.
        /// </summary>
        public string DammiNre(string cfMedico)
        {
            try
            {
                string nre = this.dao.GetNreFromCache(cfMedico);
                if (string.IsNullOrEmpty(nre))
                {
                    // If the DAO returns null, reading its properties throws and the outer catch
                    // reports it as LOTTI_ERR_SQL.
                    Lotto lotto = this.dao.GetLotto(cfMedico);
                    // Protocollo 0 on a batch starting above zero falls back to MinProtocollo, so
                    // the first code issued is the range start.
                    int protocollo = (lotto.Protocollo < lotto.MinProtocollo) ? lotto.MinProtocollo : lotto.Protocollo;
                    nre = this.CalcolaNre(lotto.CodRegione, lotto.CodRagLotto, lotto.IdentificativoLotto, lotto.CodLotto,
                                    protocollo);
                    // TotNre is recomputed from the bounds on every issue, replacing any value
                    // stored earlier, for example one given to AggiungiLottoTrust.
                    lotto.TotNre = lotto.MaxProtocollo - lotto.MinProtocollo + 1;
                    lotto.N++;
                    protocollo = lotto.MinProtocollo + lotto.N;
                    lotto.Nre = this.CalcolaNre(lotto.CodRegione, lotto.CodRagLotto, lotto.IdentificativoLotto, lotto.CodLotto,
                                    protocollo);
                    lotto.Protocollo = protocollo;
                    this.dao.Update(lotto);
                }
                else
                {
                    // The cache entry is deleted by its code value. The batch counters stay
                    // unchanged on this path.
                    this.dao.DeleteNreFromCache(nre);
                }
                return nre;
            }
            catch (Exception ex)
            {
                throw new LottiNreException(LOTTI_ERR_SQL, ex.Message);
            }
        }



        #region Property

        /// <summary>
        /// Read on each call to PrendiLottoSAC and passed to the client's request, so set them
        /// before fetching.
        /// </summary>
        public string ProxyServer { get; set; }
        public string ProxyUser { get; set; }
        public string ProxyPassword { get; set; }
        /// <summary>
        /// Nome picks the database file name and, in the second constructor, the logger. Path is
        /// the file's folder. Changing either after construction does not change the DAO, which
        /// already holds its connection string.
        /// </summary>
        public string Nome { get; set; }
        public string Path { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// A null value becomes empty text, so each element is written even when the field is
        /// missing.
        /// </summary>
        private static XmlElement CreaElementoTesto(XmlDocument doc, string nome, string valore)
        {
            XmlElement elemento = doc.CreateElement(nome);
            elemento.InnerText = valore ?? "";
            return elemento;
        }

        /// <summary>
        /// Defaults the file name to LottiNRE.db3 and joins it to Path only when Path is set.
        /// Example: Nome "x.db3" and Path "dati" give "Data Source=dati\x.db3;Version=3;" on
        /// Windows.
        /// </summary>
        private string GetConnection()
        {
            string nome = string.IsNullOrEmpty(this.Nome) ? "LottiNRE.db3" : this.Nome;
            nome = string.IsNullOrEmpty(this.Path) ? nome : System.IO.Path.Combine(this.Path, nome);
            return "Data Source=" + nome + ";Version=3;";
        }

        /// <summary>
        /// Joins region, grouping, identifier and batch code, then appends the protocol padded with
        /// leading zeros to a width set by the identifier. For inputs that pass CheckLotto the
        /// result is always 15 characters. Example: 3+2+1+6 characters for identifier "1" plus
        /// protocol 42 padded to "042" gives 15.
        /// </summary>
        private string CalcolaNre(string codRegione, string codRagLotto, string identificativoLotto, string codLotto,
                                  int protocollo)
        {
            string nre = codRegione + codRagLotto + identificativoLotto + codLotto;
            int index = 0;
            string nrePart = "000000000" + Convert.ToString(protocollo);
            switch (identificativoLotto)
            {
                case "0":
                    index = 2;
                    break;
                case "1":
                    index = 3;
                    break;
                case "2":
                    index = 4;
                    break;
                case "3":
                    index = 5;
                    break;
                case "4":
                    index = 9;
                    break;
                default:
                    // Other identifiers pad to whatever fills 15 characters. A prefix longer than
                    // 15 gives a negative width, and Substring then throws.
                    index = 15 - nre.Length;
                    break;
            }
            // Taking the last characters also trims the protocol: one with more digits than the
            // width keeps only its low digits, so 1000 at width 3 gives "000".
            nrePart = nrePart.Substring(nrePart.Length - index);
            nre = nre + nrePart;
            return nre;
        }

        /// <summary>
        /// Caller bounds of zero or less take the batch bounds, and a max below the min is raised
        /// to the min. Then both must lie inside the batch range, and on success totNre becomes the
        /// inclusive count. Example: batch 0..999 with caller 10 and 5 gives max 10 and totNre 1.
        /// Caller -3 and 2000 give min 0, and 2000 exceeds 999, so the result is false. On failure
        /// the ref values already hold the adjusted bounds.
        /// </summary>
        private bool CheckMinMaxProtocollo(ref int minProtIn, ref int maxProtIn, ref int totNre, int minProtocollo, int maxProtocollo)
        {
            if (minProtIn <= 0)
            {
                minProtIn = minProtocollo;
            }
            if (maxProtIn <= 0)
            {
                maxProtIn = maxProtocollo;
            }
            if (maxProtIn < minProtIn)
            {
                maxProtIn = minProtIn;
            }
            if (minProtIn < minProtocollo)
            {
                logger.Error("minProtIn > minProtocollo: " + minProtIn.ToString() + " > " + minProtocollo.ToString());
                return false;
            }
            if (maxProtIn > maxProtocollo)
            {
                logger.Error("maxProtIn > maxProtocollo: " + maxProtIn.ToString() + " > " + maxProtocollo.ToString());
                return false;
            }
            totNre = (maxProtIn - minProtIn + 1);
            return true;
        }

        /// <summary>
        /// codLotto and codRegione must not be null, because their Length is read before any other
        /// check. On any false return the out values may hold partial results, and callers must
        /// ignore them.
        /// </summary>
        private bool CheckLotto(string codRegione, string codRagLotto, string identificativoLotto, string codLotto,
                                out int minProtocollo, out int maxProtocollo, out int totNre)
        {
            int len = codLotto.Length;
            minProtocollo = 0;
            maxProtocollo = 0;
            totNre = 0;
            // The identifier fixes the code length and batch size: "0" needs 7 characters for 100
            // codes, "1" 6 for 1000, "2" 5 for 10000, "3" 4 for 100000, and "4" an empty code for
            // 1000.
            switch (identificativoLotto)
            {
                case "0":
                    if (len != 7)
                    {
                        return false;
                    }
                    totNre = 100;
                    break;
                case "1":
                    if (len != 6)
                    {
                        return false;
                    }
                    totNre = 1000;
                    break;
                case "2":
                    if (len != 5)
                    {
                        return false;
                    }
                    totNre = 10000;
                    break;
                case "3":
                    if (len != 4)
                    {
                        return false;
                    }
                    totNre = 100000;
                    break;
                case "4":
                    if (len != 0)
                    {
                        return false;
                    }
                    totNre = 1000;
                    break;
                default:
                    return false;
            }
            if (codRegione.Length != 3)
            {
                return false;
            }
            if (identificativoLotto.Length != 1)
            {
                return false;
            }
            if (codRagLotto.Length != 2)
            {
                return false;
            }
            int identificativoLottoInt = 0;
            if (!int.TryParse(identificativoLotto, out identificativoLottoInt))
            {
                return false;
            }
            int codLottoInt = 0;
            if (!int.TryParse(codLotto, out codLottoInt))
            {
                return false;
            }
            // Bounds always start at 0, so the range is 0..totNre-1. This matches CalcolaNre's
            // widths: 2 digits hold 0..99 for "0", and 5 digits hold 0..99999 for "3".
            minProtocollo = 0;
            maxProtocollo = (minProtocollo + totNre - 1);
            return true;
        }

        /// <summary>
        /// Local error codes get fixed messages. Service codes from -10 to -17 are read from
        /// settings and switch to the provincial text when the active DEMAT project list contains
        /// "evralia", ignoring case.
        /// </summary>
        public static string GetInfoErrore(int nErrore)
        {
            // Local codes are matched before the settings are read, so translating them never
            // touches the settings proxy.
            if (LOTTI_ERR_OK == nErrore)
            {
                return "Lotto recuperato con successo";
            }
            if (LOTTI_ERR_SQL == nErrore)
            {
                return "Errore sql interno";
            }
            if (LOTTI_ERR_DATI_KO == nErrore)
            {
                return "Dati lotto non congruenti";
            }
            if (LOTTI_ERR_MINMAX_KO == nErrore)
            {
                return "Dati Min e Max protocollo non congruenti";
            }
            if (LOTTI_ERR_SPOSTATO_DB == nErrore)
            {
                return "Deposito lotti cambiato di dispositivo";
            }
            if (LOTTI_ERR_INIT_DB_FAIL == nErrore)
            {
                return "Non riesco a inizializzare il deposito lotti";
            }
            if (LOTTI_ERR_NOT_FOUND == nErrore)
            {
                return "Non riesco a trovare il lotto";
            }
            if (LOTTI_ERR_CANNOT_DELETE == nErrore)
            {
                return "Non riesco a cancellare il lotto";
            }
            if (LOTTI_ERR_HTTP == nErrore)
            {
                return "Errore nella chiamata http";
            }
            if (LOTTI_ERR_SOAP == nErrore)
            {
                return "Errore nella chiamata al servizio internet";
            }
            if (LOTTI_ERR_BLOCK_CRED == nErrore) {
                return "Credenziali bloccate.\n Provvedere al rinnovo";
            }
            // Read again on every call that reaches this point, so a settings change takes effect
            // on the next message.
            string valueFromSttngs = DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation<string>("mw_gate", "DEMAT_lista_progetti_attivi");
            bool isDematEvralia = !string.IsNullOrEmpty(valueFromSttngs) && valueFromSttngs.ToLower().Contains("evralia") ;
            if (LOTTI_ERR_SERV_NON_RAGG == nErrore)
            {
                return (isDematEvralia) ? MSG_SERV_NON_RAGG_EVRALIA: MSG_SERV_NON_RAGG;
            }
            if (LOTTI_ERR_SERV_NON_RAGG_TIMEOUT == nErrore)
            {
                return (isDematEvralia) ? MSG_SERV_NON_RAGG_TIMEOUT_EVRALIA : MSG_SERV_NON_RAGG_TIMEOUT;
            }
            if (LOTTI_ERR_SERV_CRED_NOT_VALID == nErrore)
            {
                return (isDematEvralia) ? MSG_SERV_CRED_NOT_VALID_EVRALIA : MSG_SERV_CRED_NOT_VALID;
            }
            if (LOTTI_ERR_SERV_AUTHENTICATION_ERROR == nErrore)
            {
                return (isDematEvralia) ? MSG_SERV_AUTHENTICATION_ERROR_EVRALIA : MSG_SERV_AUTHENTICATION_ERROR;
            }
            if (LOTTI_ERR_SERV_PASSW_EXPIRED == nErrore)
            {
                return (isDematEvralia) ? MSG_SERV_PASSW_EXPIRED_EVRALIA : MSG_SERV_PASSW_EXPIRED;
            }
            if (LOTTI_ERR_SERV_USER_DISABLED == nErrore)
            {
                return (isDematEvralia) ? MSG_SERV_USER_DISABLED_EVRALIA : MSG_SERV_USER_DISABLED;
            }
            if (LOTTI_ERR_SERV_USER_INVALID == nErrore)
            {
                return (isDematEvralia) ? MSG_SERV_USER_INVALID_EVRALIA : MSG_SERV_USER_INVALID;
            }
            return "Errore sconosciuto";
        }
        
        #endregion

    }
}
