/*
 * Exposes to COM a gateway that opens a templated web page for a doctor and patient, and keeps
 * patient consent values in step between a remote consent service and the local
 * WKAN_DIARIO_CLINICO table. Notification is the entry point for incoming events. Depending on the
 * XML payload, it reconciles remote consents into the local table, reads one stored consent value,
 * or rewrites a consent CDA document and sends it through an X1V1 session. RicercaConsensi fills
 * the instance fields behind C1–C3, and GetConsenso reads them back, so both must run in that
 * order on the same instance. A static governance token is cached across calls and cleared
 * whenever a consent query fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Elvetia.Millewin.Contract;
using System.Xml;
using System.Security.Cryptography.X509Certificates;
using log4net;
using System.Data.Common;
using System.IO;
using System.Xml.Linq;
using System.Diagnostics;
using Eu.Teltaza.MilleCommons.Utility;
using X1V1Gateway;
using System.Reflection;
using RestSharp;
using System.Threading;
using System.Xml.XPath;
using System.Xml.Xsl;
using Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using DAO.Millewin;
using MilleBridge;
using Utility;

namespace Calsavio.FSE
{
    /// <summary>
    /// ClassInterfaceType.None with IX1V1Gateway as the default interface means COM clients see
    /// only that interface's members under the ProgId Calsavio.FSE. The class also receives events
    /// through INorvatecNotification.Notification.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(X1V1Gateway.IX1V1Gateway))]
    [ProgId("Calsavio.FSE")]
    public class PDC : X1V1Gateway.IX1V1Gateway, Elvetia.NORVATEC.Contract.INorvatecNotification
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(PDC));

        /// <summary>
        /// Database parameters derived once in the constructor. PazienteAdapter, MilleDbStorage and
        /// every direct Oracle connection opened by this class use them.
        /// </summary>
        private DBConnectionParams MilleConnectionsParams = null;

        public PDC()
        {
            MilleConnectionsParams = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
        }

        /// <summary>
        /// Builds an index.html page from the switchTemplateEndpoint resource, with placeholders
        /// replaced by location, token and fiscal codes, and shows it in a maximized modal browser
        /// window. Any exception is swallowed, so callers get no signal of failure.
        /// </summary>
        public void SwitchContext(string cfMedico, string cfPaziente, string username, string password)
        {
            var velaId = string.Empty;
            try
            {
                // The region-specific location id falls back to "06" when the property is missing
                // or empty.
                string idVela = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("calsavio", "idvela", "");
                if(string.IsNullOrEmpty(idVela))
                {
                    idVela = "06";
                }

                velaId = GetFedCohesionToken(username, password);
                var template = GetResource("switchTemplateEndpoint");
                template = template.Replace("#location", idVela);
                template = template.Replace("#vela", velaId);
                template = template.Replace("#CFPZ", cfPaziente);
                template = template.Replace("#CFDoc", cfMedico);

                // The page is written next to the executable under a Calsavio folder. Any previous
                // index.html is deleted first, so each call shows only the freshly substituted
                // template.
                var completePath = Path.GetDirectoryName(Application.ExecutablePath) + @"\Calsavio";
                var file = completePath + @"\index.html";
                if (!Directory.Exists(completePath)) Directory.CreateDirectory(completePath);
                if (File.Exists(file)) File.Delete(file);
                File.WriteAllText(file, template);

                using (var form = new Form())
                {
                    form.Text = "Calsavio";
                    // The file path travels in the browser's Tag, so LoadPage can navigate once
                    // the form is shown. Navigation is deferred to the Shown event rather than
                    // done here.
                    var webBrod = new WebBrowser() { ScriptErrorsSuppressed = true, Tag = file, Dock = DockStyle.Fill };
                    form.WindowState = FormWindowState.Maximized;
                    form.Controls.Add(webBrod);
                    form.Shown += LoadPage;
                    form.ShowDialog();
                }

                // Pauses two seconds after the dialog closes, before returning.
                Thread.Sleep(2000);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Chooses between a personalized and a guest page and opens the written index.html with
        /// the system's default handler for .html files. Errors are logged rather than rethrown.
        /// </summary>
        public void SwitchContextTransport(string cfMedico, string cfPaziente, string username, string password, string ruolo, string convenzionato)
        {
            var velaId = string.Empty;
            var velaUrl = string.Empty;
            try
            {
                // Only a "Medico", or a "Checker" whose convenzionato string converts to true,
                // gets the personalized URL. Every other role, including a Checker with a false
                // flag, gets the guest template with no substitutions.
                if (ruolo.Equals("Medico") || (ruolo.Equals("Checker") && (convenzionato.StringToLogic())))
                {
                    string idVela = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("calsavio", "idvela", "");
                    if (string.IsNullOrEmpty(idVela))
                    {
                        idVela = "06";
                    }
                    velaId = GetFedCohesionToken(username, password);

                    // The token call can return an error text instead of a token. Text containing
                    // "missing" or "not active" (case-insensitive) is shown to the user, then
                    // thrown so the catch logs it and no page is opened.
                    if (velaId.ToLower().Contains("missing") || velaId.ToLower().Contains("not active"))
                    {
                        TopMostMessageBox.Show(velaId);
                        throw new Exception(velaId);
                    }

                    velaUrl = GetResource("switchTransportTemplateEndpoint");
                    velaUrl = velaUrl.Replace("#location", idVela);
                    velaUrl = velaUrl.Replace("#vela", velaId);
                    velaUrl = velaUrl.Replace("#CFPZ", cfPaziente);
                    // Unlike SwitchContext, the doctor and user placeholders are blanked rather
                    // than filled.
                    velaUrl = velaUrl.Replace("#CFDoc", string.Empty);
                    velaUrl = velaUrl.Replace("#CFUtil", string.Empty);
                }
                else
                {
                    velaUrl = GetResource("switchTransportTemplateEndpointGuest");
                }
                var completePath = Path.GetDirectoryName(Application.ExecutablePath) + @"\Calsavio";
                var file = completePath + @"\index.html";
                if (!Directory.Exists(completePath)) Directory.CreateDirectory(completePath);
                if (File.Exists(file)) File.Delete(file);
                File.WriteAllText(file, velaUrl);
                Process.Start(file);
            }
            catch (Exception e)
            {
                logger.Error(e);
            }
        }

        /// <summary>
        /// Shown handler for the SwitchContext form. It assumes the browser is the form's first and
        /// only control and navigates to the path stored in its Tag.
        /// </summary>
        private void LoadPage(object o, EventArgs a)
        {
            var form = (Form)o;
            var webBrod = (WebBrowser)form.Controls[0];
            webBrod.Navigate((string)webBrod.Tag);
        }

        private static string GetFedCohesionToken(string username, string password)
        {
            return Security.GetFedCohesionToken(username, password, "", MilleConfigParams.TILE_X1_GATEWAY, "FEDERATION", CohesionType.SAML);
        }

        /// <summary>
        /// Process-wide cache shared by all instances. It is filled lazily by GetFedCohesionProfile
        /// and reset to empty by RicercaConsensi on any failed or non-OK query, which forces a
        /// fresh fetch on the next call.
        /// </summary>
        static string _govCohesionToken = string.Empty;

        /// <summary>
        /// Returns the cached governance profile token, or fetches it with the given credentials
        /// when the cache is empty. After the first fetch, later credentials are ignored until the
        /// cache is cleared.
        /// </summary>
        private static string GetFedCohesionProfile(string username, string password)
        {
            if (string.IsNullOrEmpty(_govCohesionToken))
            {
                _govCohesionToken = Security.GetFedCohesionProfile(username, password, "", MilleConfigParams.TILE_X1_GATEWAY, "HealthDataFederationGovernance");
            }
            return _govCohesionToken;
        }

        internal static string GetResource(string file)
        {
            var asm = System.Reflection.Assembly.GetExecutingAssembly();
            using (var stream = asm.GetManifestResourceStream(asm.GetName().Name + ".Resources." + file))
            {
                using (var sr = new StreamReader(stream))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Decodes pairs of hex digits into one character each, so "4142" yields "AB". The input
        /// must have an even length, because a single trailing digit makes Substring throw.
        /// </summary>
        public static string ConvertHexToString(string HexValue)
        {
            string StrValue = "";
            while (HexValue.Length > 0)
            {
                StrValue += System.Convert.ToChar(System.Convert.ToUInt32(HexValue.Substring(0, 2), 16)).ToString();
                HexValue = HexValue.Substring(2, HexValue.Length - 2);
            }
            return StrValue;
        }

        /// <summary>
        /// Handles a GET_CONSENTED_DOCUMENTS notification. It queries the remote service for the
        /// three consents, compares each transcoded value with the latest local row, and writes
        /// only those that differ and are not the error sentinel. It returns the transcoded first
        /// consent.
        /// </summary>
        private string TranscodeConsensoXds(string consensoTextDecoded)
        {
            var cdaXml = new XmlDocument();
            cdaXml.LoadXml(consensoTextDecoded);
            // Subject and IdMedico arrive hex-encoded. The decoded Subject is used as the
            // credential lookup key and the decoded IdMedico as the patient id, both locally and
            // in the adapter.
            var idPaziente = ConvertHexToString(cdaXml.SelectSingleNode("//*[local-name()='Subject']").InnerText);
            var idMedico = cdaXml.SelectSingleNode("//*[local-name()='Author']").InnerText;
            var medicoSecret = ConvertHexToString(cdaXml.SelectSingleNode("//*[local-name()='IdMedico']").InnerText);
            var role = cdaXml.SelectSingleNode("//*[local-name()='Role']").InnerText;
            var patient = ((IPatientAdapter<Beans.IPaziente>)new PazienteAdapter(MilleConnectionsParams)).GetPatientFromId(medicoSecret);
            // Takes the value keyed "CF" from the patient's external identifiers. If no such key
            // exists, FirstOrDefault yields a default pair and the value is null.
            var idMedicoCf = patient.IdentificativoEsterno.FirstOrDefault(id => id.Key == "CF").Value;

            // Get Gateway Credential
            X509Certificate2 cert;
            var credential = EncryptedCredentialsWrapper.GetCredenziali(MilleConfigParams.TILE_X1_GATEWAY, false, idPaziente, out cert, "BrokerClient");
            var cPsw = credential.Password;
            var cUser = credential.Username;

            // Without a gateway password, no query is made and the sentinel text is returned
            // directly.
            if (string.IsNullOrEmpty(cPsw))
                return "Unknown internal error";

            // Arguments bind by position to RicercaConsensi's parameters. The CF value becomes the
            // id root, Role the patient element, and Author the author extension. The result is
            // read back through the C1–C3 fields, not the return value.
            RicercaConsensi(idMedicoCf, role, idMedico, cUser, cPsw);

            var consenso1 = GetConsenso("consenso1");
            var consenso2 = GetConsenso("consenso2");
            var consenso3 = GetConsenso("consenso3");

            var dictionary = new Dictionary<string, string>();
            GetConsensiMillewin(medicoSecret, dictionary);

            // When no local row exists, the dictionary is empty and DefaultIfEmpty supplies an
            // empty value. When a row exists, all three keys are present, so the lookup always
            // finds its key.
            var consensoMillewin1 = dictionary.DefaultIfEmpty(new KeyValuePair<string, string>("C1", "")).FirstOrDefault(c => c.Key == "C1").Value;
            var consensoMillewin2 = dictionary.DefaultIfEmpty(new KeyValuePair<string, string>("C2", "")).FirstOrDefault(c => c.Key == "C2").Value;
            var consensoMillewin3 = dictionary.DefaultIfEmpty(new KeyValuePair<string, string>("C3", "")).FirstOrDefault(c => c.Key == "C3").Value;

            // A failed remote query leaves C1–C3 empty, and TranscodeConsenso maps that to the
            // sentinel. This check therefore keeps a failed query from overwriting stored values.
            if (consenso1 != "Unknown internal error" && consenso1 != consensoMillewin1)
                UpdateConsenso(medicoSecret, idPaziente, "C1", consenso1);

            if (consenso2 != "Unknown internal error" && consenso2 != consensoMillewin2)
                UpdateConsenso(medicoSecret, idPaziente, "C2", consenso2);

            if (consenso3 != "Unknown internal error" && consenso3 != consensoMillewin3)
                UpdateConsenso(medicoSecret, idPaziente, "C3", consenso3);

            return consenso1;
        }

        /// <summary>
        /// Writes one consent column, with "C1" becoming STR_C1. The first argument is matched
        /// against CODICE_PAZIENTE and the second is stored or matched as USER_INS. An existing row
        /// for the patient is updated; otherwise a new row is inserted.
        /// </summary>
        private void UpdateConsenso(string idPaziente, string cpsw, string field, string consenso)
        {
            field = "STR_" + field;
            using (var mwDb = new MilleDbStorage(MilleConnectionsParams))
            {
                using (DbConnection myConn = CreateDbConnection(MilleConnectionsParams.ConnectionString()))
                {
                    using (var cmd = myConn.CreateCommand())
                    {
                        // A non-null scalar means at least one row exists for this patient. The
                        // UPDATE then also requires USER_INS to match, so rows owned by another
                        // user are left unchanged.
                        if (mwDb.ScalarExecute($"SELECT {field} FROM WKAN_DIARIO_CLINICO WHERE" +
                            $" CODICE_PAZIENTE = '{SqlText(idPaziente)}'") != null)
                        {
                            mwDb.SqlExecute($"UPDATE WKAN_DIARIO_CLINICO SET {field} = '{SqlText(consenso)}'" +
                                $" WHERE" +
                                $" USER_INS = '{SqlText(cpsw)}'" +
                                $" AND CODICE_PAZIENTE = '{SqlText(idPaziente)}'");
                        }
                        else
                        {
                            // DATA_INS is set to SYSDATE, and GetConsensiMillewin orders by this
                            // column, so the newly inserted row becomes the one read as latest.
                            mwDb.SqlExecute($"INSERT INTO WKAN_DIARIO_CLINICO (USER_INS, DATA_INS, {field}, CODICE_PAZIENTE, CODICE_DIARIO_CLINICO)" +
                                $"values ('{SqlText(cpsw)}', SYSDATE, '{SqlText(consenso)}','{SqlText(idPaziente)}','WKAN_GEN/0055555555')");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Doubles single quotes for embedding in SQL literals, so O'Neil becomes O''Neil. A null
        /// input stays null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Loads STR_C1–STR_C3 for a patient into keys C1–C3, using a bound parameter for the id.
        /// Rows are read in DATA_INS order and each overwrites the previous one, so with two rows
        /// the later-inserted values remain. With no rows, the dictionary stays untouched.
        /// </summary>
        private void GetConsensiMillewin(string patId, Dictionary<string, string> dictionary)
        {
            using (var mwDb = new MilleDbStorage(MilleConnectionsParams))
            {
                var factory = mwDb.ProviderFactory;
                using (DbConnection myConn = CreateDbConnection(MilleConnectionsParams.ConnectionString()))
                {
                    myConn.Open();
                    var sql = "SELECT STR_C1, STR_C2, STR_C3 FROM WKAN_DIARIO_CLINICO WHERE CODICE_PAZIENTE = :patId order by DATA_INS";
                    using (DbCommand command = myConn.CreateCommand())
                    {
                        command.CommandText = sql;
                        var parameter = command.CreateParameter();
                        parameter.ParameterName = "patId";
                        // A null id is bound as DBNull rather than null, so the parameter still
                        // has a value.
                        parameter.Value = (object)patId ?? DBNull.Value;
                        command.Parameters.Add(parameter);
                        using (DbDataReader rdr = command.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                dictionary["C1"] = rdr[0].ToString();
                                dictionary["C2"] = rdr[1].ToString();
                                dictionary["C3"] = rdr[2].ToString();
                            }
                        }
                    }
                }
            }
        }

        private DbConnection CreateDbConnection(string cnnString)
        {
            // Connections come from the Oracle managed provider's factory, registered under its
            // invariant name. The caller must open the connection.
            var dbConn = (DbProviderFactories.GetFactory("Oracle.ManagedDataAccess.Client")).CreateConnection();
            dbConn.ConnectionString = cnnString;
            return dbConn;
        }

        /// <summary>
        /// Backing fields for C1–C3. They hold the raw remote consent codes from the last
        /// RicercaConsensi call on this instance.
        /// </summary>
        string consenso1;

        string consenso2;

        string consenso3;

        private string C1
        {
            get { return consenso1; }
            set { consenso1 = value; }
        }

        private string C2
        {
            get { return consenso2; }
            set { consenso2 = value; }
        }

        private string C3
        {
            get { return consenso3; }
            set { consenso3 = value; }
        }

        /// <summary>
        /// Posts an XML consent query to the remote service and stores the three consent codes in
        /// C1–C3 when the response status is "OK". It returns the raw response body, or an empty
        /// string if the request failed before a response was read.
        /// </summary>
        public string RicercaConsensi(string idPaziente, string cfPaziente, string cfMedico, string username, string password)
        {
            var strResponse = string.Empty;
            // Cleared first, so a failed or non-OK query leaves them empty rather than holding the
            // previous patient's values.
            C1 = "";
            C2 = "";
            C3 = "";

            // Sets the allowed TLS versions process-wide, affecting every later
            // ServicePointManager connection in the process, not just this request.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            try
            {
                var urlCOnsensi = "https://consensi.region.example/api/fse/v1/retrieveConsents";
                // A configured m_calsavio_url_consensi value, when non-empty, replaces the
                // built-in service URL.
                string urlRegione_temp = (string)X1V1GatewayUtils.GetX1V1Resource("CUSTOM_DATA", "MilleCalsavioFSEConfiguration.xml", "m_calsavio_url_consensi", "");
                if (!string.IsNullOrEmpty(urlRegione_temp))
                {
                    urlCOnsensi = urlRegione_temp;
                }

                StringBuilder xml = new StringBuilder();
                xml.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
                xml.AppendLine("<!-- Edited using Microsoft Visual Studio -->");
                xml.AppendLine("<xdsbrowser:HDE_service_request xsi:noNamespaceSchemaLocation=\"HDE_service_request.xsd\"");
                xml.AppendLine("   xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xdsbrowser=\"http://service.hde.org\"");
                xml.AppendLine("   xmlns:hl7=\"urn:hl7-org:v3\" xmlns:doc=\"http://xds.hde.org/doc\">");
                xml.AppendLine("    <hl7:RCMR_IN000002IT01>");
                xml.AppendLine("        <hl7:queryByParameter>");
                // Only the part before the first '^' is used, so "ABC^^^X" yields "ABC". A null id
                // inserts an empty root.
                xml.AppendLine("            <hl7:subject><hl7:assignedEntity><hl7:id root=\"" + idPaziente?.Split('^')[0] + "\" /></hl7:assignedEntity></hl7:subject>");
                xml.AppendLine("            <hl7:subject><hl7:assignedEntity>");
                xml.AppendLine("                <hl7:id root=\"" + idPaziente?.Split('^')[0] + "\" />");
                xml.AppendLine("            </hl7:assignedEntity></hl7:subject>");
                xml.AppendLine("            <hl7:author><hl7:assignedAuthor>");
                xml.AppendLine("                <hl7:id assigningAuthorityName=\"CF\" extension=\"" + cfMedico + "\" /></hl7:assignedAuthor></hl7:author><hl7:HealhtCareProvisionDeclaration><hl7:author><hl7:assignedEntity>");
                // This line may fetch the governance token, which is why it is known before the
                // request is logged below.
                xml.AppendLine("                <hl7:id root=\"" + GetFedCohesionProfile(username, password) + "\" extension=\"" + username + "\" />");
                xml.AppendLine("            </hl7:assignedEntity></hl7:author><hl7:patient>");
                xml.AppendLine("                <hl7:id root=\"" + cfPaziente + "\" assigningAuthorityName=\"CF\" />");
                xml.AppendLine("            </hl7:patient>");
                xml.AppendLine("            </hl7:HealhtCareProvisionDeclaration>");
                xml.AppendLine("        </hl7:queryByParameter>");
                xml.AppendLine("    </hl7:RCMR_IN000002IT01>");
                xml.AppendLine("</xdsbrowser:HDE_service_request>");
                var request = xml.ToString();

                // The cached token is masked as "***" in the debug log. When no token is cached,
                // the request is logged unchanged.
                var logRequest = string.IsNullOrEmpty(_govCohesionToken) ? request : request.Replace(_govCohesionToken, "***");
                ManagerProxy.getInstance().DebugLogManager.LogRequest(logRequest, MilleConfigParams.TILE_X1_GATEWAY, MethodBase.GetCurrentMethod().Name, this.GetType().AssemblyQualifiedName, false);

                // The request times out after 3000 ms. A timeout or a null body makes LoadXml
                // throw, which ends in the catch below.
                var options = new RestClientOptions(urlCOnsensi)
                {
                    Timeout = TimeSpan.FromMilliseconds(3000)
                };
                var client = new RestClient(options);
                var requestRc = new RestRequest();
                requestRc.Method = Method.Post;
                requestRc.AddParameter("application/xml", request, ParameterType.RequestBody);
                var response = client.Execute(requestRc);
                strResponse = response?.Content;

                ManagerProxy.getInstance().DebugLogManager.LogResponse(strResponse, MilleConfigParams.TILE_X1_GATEWAY, MethodBase.GetCurrentMethod().Name, this.GetType().AssemblyQualifiedName, false);

                var xmlResponse = new XmlDocument();
                xmlResponse.LoadXml(strResponse);
                var manager = new XmlNamespaceManager(xmlResponse.NameTable);
                manager.AddNamespace("xsd", "http://www.region.example/fse/consensi");
                manager.AddNamespace("wsa", "http://www.w3.org/2005/08/addressing");
                var cs = xmlResponse.SelectSingleNode("//xsd:StatoConsultazione", manager)?.InnerText;
                if (cs == "OK")
                {
                    C1 = xmlResponse.SelectSingleNode("//xsd:StrC1", manager)?.InnerText;
                    C2 = xmlResponse.SelectSingleNode("//xsd:StrC2", manager)?.InnerText;
                    C3 = xmlResponse.SelectSingleNode("//xsd:StrC3", manager)?.InnerText;
                }
                else
                {
                    // Any status other than OK, including a missing status element, clears the
                    // cached token so the next query fetches a new one.
                    _govCohesionToken = string.Empty;
                }
            }
            catch (Exception ex)
            {
                _govCohesionToken = string.Empty;
                ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Message, MilleConfigParams.TILE_X1_GATEWAY, MethodBase.GetCurrentMethod().Name, this.GetType().AssemblyQualifiedName, false);
            }

            return strResponse;
        }

        /// <summary>
        /// Returns the transcoded value of one consent field. An unknown tipo gives an empty string
        /// rather than the error sentinel.
        /// </summary>
        public string GetConsenso(string tipo)
        {
            switch (tipo)
            {
                case "consenso1": return TranscodeConsenso(C1);
                case "consenso2": return TranscodeConsenso(C2);
                case "consenso3": return TranscodeConsenso(C3);
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Maps "1" and "2" to themselves and "4" to an empty string. Any other value, including
        /// empty or null, yields the "Unknown internal error" sentinel that callers test for.
        /// </summary>
        public string TranscodeConsenso(string valore)
        {
            switch (valore)
            {
                case "1": return "1";
                case "2": return "2";
                case "4": return "";
            }

            return "Unknown internal error";
        }

        /// <summary>
        /// Routes by payload content. The GET_CONSENTED_DOCUMENTS check runs before the "XDS"
        /// check, so a payload matching both is reconciled rather than just read.
        /// </summary>
        public string Notification(string evento, string datiXml, string custom)
        {
            if (datiXml.Contains("NORVATEC.GET_CONSENTED_DOCUMENTS"))
            {
                return TranscodeConsensoXds(datiXml);
            }

            string consenso;
            if (datiXml.Contains("XDS"))
            {
                try
                {
                    var cdaXml = new XmlDocument();
                    cdaXml.LoadXml(datiXml);
                    var idpazConsenso = ConvertHexToString(cdaXml.SelectSingleNode("//*[local-name()='Subject']").InnerText);
                    var actionId = cdaXml.SelectSingleNode("//*[local-name()='Action']").InnerText;
                    var dictionary = new Dictionary<string, string>();
                    GetConsensiMillewin(idpazConsenso, dictionary);
                    // Action selects one stored consent key, for example C2. If a row exists but
                    // Action is not C1–C3, FirstOrDefault yields a default pair and the result is
                    // null. With no row, the result is an empty string.
                    consenso = dictionary.DefaultIfEmpty(new KeyValuePair<string, string>(actionId, "")).FirstOrDefault(c => c.Key == actionId).Value;
                }
                catch (Exception)
                {
                    consenso = "Unknown internal error";
                }
            }
            else
            {
                // Only the "TranscodeConsenso" event is processed here. Other events without "XDS"
                // in the payload return an empty string.
                if (evento == "TranscodeConsenso")
                {
                    var cdaXml = new XmlDocument();
                    cdaXml.LoadXml(datiXml);

                    var xmlPatientId = ConvertHexToString(cdaXml.SelectSingleNode("//*[local-name()='Patient']").InnerText);
                    var cda = cdaXml.SelectSingleNode("//*[local-name()='CDA']").InnerText;
                    // The CDA is base64-encoded and decoded as ISO-8859-1 text before parsing.
                    var cdaDecoded = Convert.FromBase64String(cda);
                    cda = Encoding.GetEncoding("iso-8859-1").GetString(cdaDecoded);

                    var doc = XDocument.Parse(cda);
                    XNamespace hl7 = "urn:hl7-org:v3";
                    // Strips every hl7 id, effectiveTime, setId and versionNumber element before
                    // the transform. Fresh ids and timestamps are set afterwards on the
                    // transformed document.
                    doc.Descendants(hl7 + "id").Remove();
                    doc.Descendants(hl7 + "effectiveTime").Remove();
                    doc.Descendants(hl7 + "setId").Remove();
                    doc.Descendants(hl7 + "versionNumber").Remove();
                    cda = doc.ToString();

                    var xsltCode = new XPathDocument(new StringReader(cda));
                    var trans = new XslTransform();
                    // transform.xsl is resolved relative to the process's current directory.
                    trans.Load("transform.xsl");
                    var sw = new StringWriter();
                    trans.Transform(xsltCode, null, sw);
                    cda = sw.ToString();

                    cdaXml.LoadXml(cda);

                    var manager = new XmlNamespaceManager(cdaXml.NameTable);
                    manager.AddNamespace("xsd", "http://www.region.example/fse/consensi");
                    var idPaz = cdaXml.SelectSingleNode("//xsd:IdPaz", manager);
                    // The transformed document must contain IdPaz, DataPwd, IdConsenso and
                    // DataConsenso. A missing node makes InnerText throw, and exceptions in this
                    // branch propagate to the caller.
                    idPaz.InnerText = Guid.NewGuid().ToString();

                    var dataPassword = cdaXml.SelectSingleNode("//xsd:DataPwd", manager);
                    // Timestamps use the local clock, formatted as fourteen digits from year to
                    // seconds.
                    dataPassword.InnerText = DateTime.Now.ToString("yyyyMMddHHmmss");

                    var consentID = cdaXml.SelectSingleNode("//xsd:IdConsenso", manager);
                    consentID.InnerText = Guid.NewGuid().ToString();

                    var consentDate = cdaXml.SelectSingleNode("//xsd:DataConsenso", manager);
                    consentDate.InnerText = DateTime.Now.ToString("yyyyMMddHHmmss");

                    cda = cdaXml.InnerXml;

                    X509Certificate2 cert;
                    // Credentials are looked up with the decoded Patient value. The X1V1 session
                    // logs in with them and sends the rewritten document as CONSENSO1.
                    var cred = EncryptedCredentialsWrapper.GetCredenziali(MilleConfigParams.TILE_X1_GATEWAY, false, xmlPatientId, out cert, "BrokerClient");
                    var cPsw = cred.Password;
                    var cFCorrel = cred.Username;
                    using (var x1v = new X1V1.X1V1())
                    {
                        x1v.Init(MilleConfigParams.TILE_X1_GATEWAY, "00000000-0000-0000-0000-000000000000");
                        x1v.LoginFull(cFCorrel, cPsw);
                        x1v.SendDocument("FseConsensoProducer", cda, "", "CONSENSO1", "");
                    }
                    return string.Empty;
                }
                return string.Empty;
            }

            return consenso;
        }
    }
}
