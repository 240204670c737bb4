/*
 * Exposes a COM object that wraps a caller's prescription XML into a pipe-delimited HL7-style
 * message, sends it to a SOAP service and turns the reply into status codes and text. For each
 * send, the XML is turned into a message whose ZAM segment carries a hash and the HashHelper.Zip
 * output in base64. A service client is then created after a certificate from the resources is
 * added to the current user's store, and the message is sent. Regular expressions read the status
 * codes after the reply's ZPF segment. checkResult writes the LastError field, which both
 * GetLastError methods return. Helpers map ASL and region codes through enum descriptions and
 * fixed-position substrings.
 */
using Eu.Teltaza.MilleCommons.Sole.Contract.Res;
using Eu.Teltaza.MilleCommons.Sole.Contract.Xml;
using Eu.Teltaza.MilleCommons.Sole.Session;
using Eu.Teltaza.MilleCommons.Sole.Utility;
using log4net;
using log4net.Config;
using Microsoft.Web.Services3.Security.Tokens;
using DRASARIO.QUAVETIA_ampere_services;
using DRASARIO.QUAVETIA_mmg_services;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;


namespace DRASARIO
{
    /// <summary>
    /// COM clients create this class through the ProgId; with ClassInterfaceType.None they reach
    /// its members only through IDRASARIO.
    /// </summary>
    [ComVisible(true)]
    [ProgId("DRASARIO.DRASARIO")]
    [Guid("de99772f-ef8b-42fa-9b14-0d079f1a4f24")]
    [ClassInterface(ClassInterfaceType.None)]
    public class DRASARIO : IDRASARIO
    {

        /// <summary>
        /// Written only by checkResult, and only when its pattern matches, so it stays null until
        /// then and otherwise keeps the previous call's text.
        /// </summary>
        string LastError;

        #region COM interface

        public DRASARIO()
        {
            // The relative path is resolved against the process's current directory, not against
            // the assembly's folder.
            XmlConfigurator.Configure(new FileInfo("SoleRpcClient.log4net.xml"));
        }

        public string GetLastError()
        {
            return LastError;
        }

        public string PD_GetLastError()
        {
            return LastError;
        }

        /// <summary>
        /// Keeps no state and accepts any projectId; PD_Start and PD_Stop below are likewise
        /// no-ops.
        /// </summary>
        public bool PD_Init(string projectId)
        {
            return true;
        }

        public bool PD_Start()
        {
            return true;
        }

        public void PD_Stop()
        {
        }

        public string PD_GetVersionePorta()
        {
            // The version comes from the assembly's metadata, so it changes only when the assembly
            // version is changed.
            string messaggio = ("SoleRpcClient - V" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
            return messaggio;
        }

        public int PD_GetDemaConfig()
        {
            int ret = 7;
            return ret;
        }

        /// <summary>
        /// The same argument feeds all three helpers, so it must be at least six characters long:
        /// getRegioneByAslSoleCode reads characters 3 to 5 and getAslCodeBySoleCode reads the first
        /// three. A shorter value throws ArgumentOutOfRangeException.
        /// </summary>
        public string PD_GetCodiceSOLE(string userAslCode)
        {
            string SOLECode = getAslSoleCode(userAslCode);
            string Sole = "<SoleConfig>";
            Sole += string.Format("<regionCode>{0}</regionCode>", getRegioneByAslSoleCode(userAslCode));
            Sole += string.Format("<aslCode>{0}</aslCode>", getAslCodeBySoleCode(userAslCode));
            Sole += string.Format("<soleCode>{0}</soleCode>", SOLECode);
            Sole += "</SoleConfig>";
            return Sole;
        }

        /// <summary>
        /// Builds the outgoing message, sends it synchronously with sendMessageA, and sets
        /// isStatusOk to 1 exactly when checkResult returns 0. The returned text is the first token
        /// of the raw reply.
        /// </summary>
        public string PD_SendMessageA(out int isStatusOk, out int status, string servizio, string mittenteCF, string mittenteRegione, string mittenteASL, string xmlExternalPrescription)
        {
            // ASCII encoding turns every non-ASCII character of the prescription into '?' before
            // it is hashed and zipped.
            byte[] HL7bytedata = Encoding.ASCII.GetBytes(xmlExternalPrescription);
            string hl7PrescString = getPrescriptionAsHl7MessageString(mittenteCF, servizio, HL7bytedata);
            AmperePortTypeService soleAmpelService = getUserAmpService(mittenteRegione, mittenteASL);
            string soleResultHl7 = soleAmpelService.sendMessageA(servizio, mittenteCF, hl7PrescString);
            status = checkResult(soleResultHl7);
            isStatusOk = status == 0 ? 1 : 0;
            string result = getHl7PLAIN(soleResultHl7);
            return result;
        }

        /// <summary>
        /// Returns one of four outcomes, based on checkResult and checkOutOfScope. Only when both
        /// return 0 is isStatusOk set to 1 and the embedded XML returned. Every other combination
        /// returns the first token of the reply, with status holding checkResult's code (0 in the
        /// out-of-scope-only case).
        /// </summary>
        public string PD_SendMessageS(out int isStatusOk, out int status, string servizio, string mittenteCF, string mittenteRegione, string mittenteASL, string xmlExternalPrescription)
        {
            byte[] HL7bytedata = Encoding.ASCII.GetBytes(xmlExternalPrescription);
            string hl7PrescString = getPrescriptionAsHl7MessageString(mittenteCF, servizio, HL7bytedata);
            AmperePortTypeService soleAmpelService = getUserAmpService(mittenteRegione, mittenteASL);
            string soleResultHl7 = soleAmpelService.sendMessageS(servizio, mittenteCF, hl7PrescString);
            // Runs before the status checks, and swallows its own errors, so saving the reply can
            // never stop the call.
            getSaveHl7(soleResultHl7);
            string result = string.Empty;
            int stato = checkResult(soleResultHl7);
            int outOfScope = checkOutOfScope(soleResultHl7);
            if (stato != 0 && outOfScope == 0)
            {
                isStatusOk = 0;
                status = stato;
                result = getHl7PLAIN(soleResultHl7);
            }
            else if (stato == 0 && outOfScope != 0)
            {
                isStatusOk = 0;
                status = 0;
                result = getHl7PLAIN(soleResultHl7);
            }
            else if (stato != 0 && outOfScope != 0)
            {
                isStatusOk = 0;
                status = stato;
                result = getHl7PLAIN(soleResultHl7);
            }
            else
            {
                isStatusOk = 1;
                status = stato;
                result = getFPFromHl7(soleResultHl7);
            }
            return result;
        }

        /// <summary>
        /// The result is always the URL the MMGService client reads from the settings; the region
        /// lookups do not change it, but they still throw if ASL is shorter than six characters.
        /// </summary>
        public string PD_GetWebServiceUrl(string regione, string ASL)
        {
            string regionASL = getRegioneByAslSoleCode(ASL);
            string aslInitial = getAslSoleCode(ASL);
            QUAVETIA_mmg_services.MMGService soleService = new QUAVETIA_mmg_services.MMGService();
            soleService.Url = soleService.Url;
            string result = soleService.Url;
            return result;
        }

        public string PD_GetWebServiceCertificatePEM(string servizio, string regione, string ASL)
        {
            string CertPEM = this.getBase64Certificate(regione, ASL);
            return CertPEM;
        }

        #endregion

        #region Internal

        /// <summary>
        /// Creates the SOAP client with its settings URL. Before returning it, the PKCS#12 bytes
        /// from getBase64Certificate are decoded with an empty password and added to the
        /// CurrentUser personal store, with PersistKeySet so the private key stays on disk after
        /// the process ends.
        /// </summary>
        private AmperePortTypeService getUserAmpService(string regione, string ASL)
        {
            string regionASL = getRegioneByAslSoleCode(ASL);
            string aslInitial = getAslSoleCode(ASL);
            QUAVETIA_ampere_services.AmperePortTypeService soleAmpelService = new QUAVETIA_ampere_services.AmperePortTypeService();
            soleAmpelService.Url = soleAmpelService.Url;
            string cert = this.getBase64Certificate(regione, ASL);

            var p12 = Convert.FromBase64String(cert);
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            var certPtx2 = new X509Certificate2(p12, "", X509KeyStorageFlags.PersistKeySet);
            store.Add(certPtx2);
            // Throws when the store's first enumerated entry is null.
            X509Certificate2Enumerator enumerator = store.Certificates.GetEnumerator();
            enumerator.MoveNext();
            if (enumerator.Current == null)
            {
                throw new Exception("Error: certificate not found");
            }
            return soleAmpelService;
        }

        private string getAslCodeBySoleCode(string soleCode)
        {
            // Throws ArgumentOutOfRangeException for codes shorter than three characters.
            string aslCode = soleCode.Substring(0, 3);
            return aslCode;
        }

        private string getAslSoleCode(string aslCode)
        {
            string userSoleAsl = string.Empty;
            // Looks the value up as an Asl description. When the lookup returns null, the fixed
            // code "0NO" is returned instead of the enum name.
            Asl Asl = EnumHelper<Asl>.GetEnumByDescription(aslCode);
            if (null == Asl)
            {
                userSoleAsl = "0NO";
            }
            else
            {
                userSoleAsl = Asl.ToString();
            }
            return userSoleAsl;
        }

        /// <summary>
        /// Returns the raw HashHelper.Zip output; the caller converts it to base64.
        /// </summary>
        private byte[] getCompressedData(string hl7ind)
        {
            // Comprime il file della ricctta (formato hl7): PRd111014100001

            byte[] hl7cmpdata = HashHelper.Zip(hl7ind);

            return hl7cmpdata;
        }

        /// <summary>
        /// Assembles four CRLF-separated segments: MSH, ZMT, ZAM (lengths, hash, then the zipped
        /// payload on its own line) and a closing empty ZPF. A servizio other than the two
        /// recognised values adds no receiving-application field to MSH and no ZMT content.
        /// </summary>
        private string getPrescriptionAsHl7MessageString(string mittente, string servizio, byte[] hl7data)
        {
            // The hash covers the sender code concatenated with the payload text, so the same
            // prescription sent by two senders gets different hashes.
            string hl7HashCode = HashHelper.GetMd5Hash(mittente + Encoding.ASCII.GetString(hl7data));
            string hl7compressDataString = Convert.ToBase64String(getCompressedData(Encoding.ASCII.GetString(hl7data))).FormatBase64(60);
            // Only the length of this string is sent, in the second ZAM field; the plain payload
            // itself is not included in the message.
            string hl7DataString = Convert.ToBase64String(hl7data).FormatBase64(60);

            // Converte i dati in formato stringa
            string s = "MSH|^~\\&|";
            s += "SACO.TS|";
            s += mittente.Trim() + "|";
            if (servizio == "announcePrescriptions")
            {
                s += "SACO.TS|";
            }
            else if (servizio == "announcePrescriptions-Pharma")
            {
                s += "RICETTA|";
            }

            DateTime now = DateTime.Now;
            // The zone offset has its colon removed, so "+01:00" becomes "+0100". The message
            // control id is the current time down to milliseconds.
            s += now.ToString("yyyyMMddHHmm") + now.ToString("zzz").Replace(":", "") + "||PharmacyPADispensing^Z03|" + now.ToString("yyyyMMddHHmmssfff") + "|P|2.6|||NE|NE|ITA|UNICODE UTF-8|";
            s += "\r\n";
            s += "ZMT|";

            if (servizio == "announcePrescriptions")
            {
                s += "10199077684^Regione%20Friuli%20Venezia%20Giulia||^^^^FriuliVeneziaGiulia%20ITA|";
                s += "\r\n";
                s += "ZCC|ELETTRON|RICETTDEM|REVOCA|RIIMMAGINE|AMBINFR";
                s += "\r\n";
            }
            else if (servizio == "announcePrescriptions-Pharma")
            {
                string regioneCode = getRegioneByAslSoleCode(mittente);
                // The region description from getRegioneByAslSoleCode is mapped back to a code
                // prefix, and its spaces are removed for the address field.
                s += getAslCodeFromCodice(regioneCode) + "^^^^" + regioneCode.Replace(" ", "") + "%20ITA|";
                s += "\r\n";
                s += "ZCC|RICETTAE|";
                s += "\r\n";
            }

            s += "ZAM|";
            // Both lengths are measured after FormatBase64(60), so they count any characters that
            // formatting adds.
            s += hl7compressDataString.Length;
            s += "|";

            s += hl7DataString.Length;

            s += "||";
            s += hl7HashCode + "\r\n";
            s += hl7compressDataString;
            s += "\r\n";
            s += "ZPF|||||\r\n";
            return s;
        }

        /// <summary>
        /// The resource name is built only from the two constants, so the result does not depend on
        /// either argument. If the resource is absent, GetObject returns null and
        /// Convert.ToBase64String throws ArgumentNullException.
        /// </summary>
        private string getBase64Certificate(string userRegion, string userAslCode)
        {
            string userSoleAsl = getAslSoleCode(userAslCode);

            string environment = "PROD";
            string app = "SIRD";

            byte[] p12 = (byte[])Properties.Resources.ResourceManager.GetObject(String.Format("sole_cert_{0}_{1}_P12", environment, app));

            // convert the raw bytes
            string base64 = Convert.ToBase64String(p12);

            return base64;
        }

        /// <summary>
        /// Takes the text before the first "\r\nZPF", keeps it from the last "ZAM|", and reads the
        /// payload from after the first blank line up to four characters before the end. That
        /// payload is only base64-decoded and read as ASCII, and each fase="SEN" becomes
        /// fase="DUR". If "\r\nZPF" is missing, Substring(0, -1) throws and the reply falls into
        /// the general catch.
        /// </summary>
        private string getFPFromHl7(string HL7result)
        {
            string xml = string.Empty;
            try
            {
                string hl7bufferFirstPart = HL7result.Substring(0, HL7result.IndexOf("\r\nZPF"));
                hl7bufferFirstPart = hl7bufferFirstPart.Substring(hl7bufferFirstPart.LastIndexOf("ZAM|"));

                int hl7bufferCompressedFist = hl7bufferFirstPart.IndexOf("\r\n\r\n") + 2;
                int hl7bufferCompressedLast = hl7bufferFirstPart.Length-4;

                // Convert.FromBase64String ignores the CRLF left at the start by the +2 offset,
                // because it skips whitespace.
                string hl7bufferFirstPartCompressed = hl7bufferFirstPart.Substring(hl7bufferCompressedFist, hl7bufferCompressedLast-hl7bufferCompressedFist);

                byte[] outputbCompressed = Convert.FromBase64String(hl7bufferFirstPartCompressed);

                xml = Encoding.ASCII.GetString(outputbCompressed);
                xml = xml.Replace("fase=\"SEN\"", "fase=\"DUR\"");
                return xml;
            }
            catch (ParseError PE)
            {
                FieldsValidationResult fieldsChk = new FieldsValidationResult();
                // Errors are returned as FieldsValidationResult XML in place of the prescription,
                // so the caller must tell the two apart by content.
                fieldsChk.Fail(7903, "[Invalid Prescription].[HL7 Error]" + PE.Message);

                StringBuilder messageError = new StringBuilder();
                messageError.Append(fieldsChk.XmlString);

                xml = messageError.ToString();
                return xml;
            }
            catch (Exception e)
            {
                FieldsValidationResult fieldsChk = new FieldsValidationResult();
                fieldsChk.Fail(7904, "[Invalid Prescription].[Message]" + e.Message);

                StringBuilder messageError = new StringBuilder();
                messageError.AppendFormat("XML string: {0}\r\n", xml);
                messageError.Append(fieldsChk.XmlString);

                xml = messageError.ToString();
                return xml;
            }
        }

        private string getRegioneByAslSoleCode(string aslSoleCode)
        {
            // Requires at least six characters. For "ABCDEFGH", "DEF" is looked up as a Regione
            // description, and when no description is found the whole input is returned unchanged.
            string regionCode = aslSoleCode.Substring(3, 3);
            string aslName = EnumHelper<Regione>.GetEnumDescription(regionCode);
            if (string.IsNullOrEmpty(aslName))
                return aslSoleCode;
            else
                return aslName;
        }

        private string getAslCodeFromCodice(string pRegoinAslCode)
        {
            // The description must resolve to a Regione; the part of its name before the first '-'
            // is returned.
            string[] _regioneAslCode = EnumHelper<Regione>.GetEnumByDescription(pRegoinAslCode).ToString().Split('-');
            return _regioneAslCode[0].ToString();
        }

        /// <summary>
        /// Splits on each of the characters space, '+', CR and LF, not on the whole string. A reply
        /// longer than five characters yields its first token, so "ERR 12\r\nZPF" gives "ERR".
        /// Replies of up to five characters, and empty ones, come back unchanged.
        /// </summary>
        private string getHl7PLAIN(string stringbyte)
        {
            MemoryStream memstream = new MemoryStream(Encoding.ASCII.GetBytes(stringbyte));
            StreamReader sr = new StreamReader(memstream);
            string resp = sr.ReadToEnd();

            string outputdata = string.Empty;
            if (!string.IsNullOrEmpty(resp))
            {
                string s = " +\r\n";
                string[] sp = resp.Split(s.ToCharArray());

                if (resp.Length > 5)
                {
                    outputdata = sp[0];
                }
                else
                {
                    outputdata = resp;
                }
            }
            else
            {
                outputdata = resp;
            }

            return outputdata;
        }

        private int checkResult(string fpResult)
        {
            int status = 0;
            try
            {
                // Matches the first "ZPF|||||" followed by a general status number and, on a later
                // whitespace-separated token, a specific status number. So "ZPF|||||\r\n2\r\n7001"
                // gives general 2 and specific 7001.
                Match m = Regex.Match(
                    fpResult
                    , @"ZPF\|\|\|\|\|\s+(?<StatusGeneral>\d+)\S*\s+(?<StatusSpecific>\d+)"
                    , RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.IgnoreCase
                );

                Group status1 = m.Groups["StatusGeneral"];
                Group status2 = m.Groups["StatusSpecific"];
                if (status1 != null & status2 != null)
                {
                    // A general status of 1 or 4, or one of the two listed specific codes, counts
                    // as success. In that case LastError keeps the raw status pair.
                    if (
                           (status1.Success &&
                            (
                              ("1" == status1.Captures[0].Value) ||
                              ("4" == status1.Captures[0].Value)
                            )
                           ) ||
                           (status2.Success &&
                             (
                               ("7118" == status2.Captures[0].Value) ||
                               ("7346" == status2.Captures[0].Value)
                             )
                           )
                       )
                    {
                        LastError = "Fpr<Status>" + m.Groups["StatusGeneral"].Captures[0].Value +
                                   "</Status><StatusSpecific>" + m.Groups["StatusSpecific"].Captures[0].Value +
                                   "</StatusSpecific>";
                        status = 0;
                    }
                    else
                    {
                        LastError = "Fpr<Status>" + m.Groups["StatusGeneral"].Captures[0].Value +
                                   "</Status><StatusSpecific>" + m.Groups["StatusSpecific"].Captures[0].Value +
                                   "</StatusSpecific>";
                        string errorFprrMessage = getErrorFprrMessage(fpResult);
                        // Replaces the raw status pair with the decoded error codes; this is empty
                        // when the reply has no base64 error chunk.
                        LastError = errorFprrMessage;
                        // The returned code is the specific status; in the example above it is
                        // 7001.
                        status = int.Parse(m.Groups["StatusSpecific"].Captures[0].Value);
                    }
                }
            }
            catch (Exception e)
            {
                // A failed match, or a number too large for int, ends here, because Captures[0] or
                // int.Parse throws. The result is then 1, and LastError is left unchanged.
                status = 1;
            }

            return status;
        }

        private int checkOutOfScope(string fpResult)
        {
            int outOfScope = 0;
            try
            {
                // The token between ZPF and the specific code may be any non-whitespace text here,
                // unlike the digits-only pattern in checkResult.
                Match m = Regex.Match(
                    fpResult
                    , @"ZPF\|\|\|\|\|\s+\S+\s+(?<StatusSpecific>\d+)\S*"
                    , RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.IgnoreCase
                );

                Group status1 = m.Groups["StatusSpecific"];
                if (status1 != null)
                {
                    // Only this one specific code marks the reply as out of scope; any other code,
                    // or no match, gives 0.
                    if (status1.Success && status1.Captures[0].Value == "6723")
                    {
                        outOfScope = 1;
                    }
                }
            }
            catch (Exception e)
            {
                outOfScope = 0;
            }

            return outOfScope;
        }

        private string getErrorFprrMessage(string fpResult)
        {
            string dematError = string.Empty;
            try
            {
                // Singleline lets the chunk span lines. The greedy ".+" runs to the last "End HL7
                // Base 64 Chunk" marker in the reply.
                Match m = Regex.Match(
                    fpResult
                    , @"Begin HL7 Base 64 Chunk\s+(?<Chunk>\S.+)\s+End HL7 Base 64 Chunk"
                    , RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.IgnoreCase
                );
                Group chunk = m.Groups["Chunk"];
                if (chunk != null && chunk.Success)
                {
                    byte[] bytes = Convert.FromBase64String(chunk.Value);
                    string st = Encoding.GetEncoding("ASCII").GetString(bytes);
                    string error = new string(st.ToCharArray());
                    // The decoded chunk must be FieldsValidationResult XML; each error code is
                    // appended with "; ", so codes 1001 and 1002 give "1001; 1002; ".
                    FieldsValidationResult fieldsValidationResult = MessageName<FieldsValidationResult>.Deserialize(error);

                    if (fieldsValidationResult.Errors.Count > 0)
                    {
                        foreach (Eu.Teltaza.MilleCommons.Sole.Contract.Xml.Error item in fieldsValidationResult.Errors)
                        {
                            dematError += item.Code + "; ";
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any decode or deserialize failure appends its message instead of throwing, so
                // checkResult always receives a string.
                dematError += e.Message + "; ";
                return dematError;
            }

            return dematError;
        }

        /// <summary>
        /// Every exception is caught and ignored, so this method never affects the caller's result.
        /// </summary>
        protected void getSaveHl7(string HL7result)
        {
            try
            {
                string hl7bufferFirstPart = HL7result.Substring(0, HL7result.IndexOf("\r\nZPF"));

                hl7bufferFirstPart = hl7bufferFirstPart.Substring(hl7bufferFirstPart.LastIndexOf("ZAM|"));

                int hl7bufferCompressedFist = hl7bufferFirstPart.IndexOf("\r\n\r\n") + 2;
                int hl7bufferCompressedLast = hl7bufferFirstPart.LastIndexOf("\r\nZPF") - 4;

                string hl7bufferFirstPartCompressed = hl7bufferFirstPart.Substring(hl7bufferCompressedFist, hl7bufferCompressedLast - hl7bufferCompressedFist);

                byte[] outputbCompressed = Convert.FromBase64String(hl7bufferFirstPartCompressed);

                string xml = Encoding.ASCII.GetString(outputbCompressed);
                xml = xml.Replace("fase=\"SEN\"", "fase=\"DUR\"");

                // The folder is created on first use under the user's TEMP directory.
                if (!Directory.Exists(Environment.ExpandEnvironmentVariables("%TEMP%") + "\\RPC_SOLE\\"))
                {
                    Directory.CreateDirectory(Environment.ExpandEnvironmentVariables("%TEMP%") + "\\RPC_SOLE\\");
                }

                // FileMode.CreateNew throws if a file with the same timestamp already exists; that
                // exception is swallowed along with the rest.
                string femail = Environment.ExpandEnvironmentVariables("%TEMP%\\RPC_SOLE\\SOLE-HL7result-" + DateTime.Now.ToString("yyyyMMddHHmmssffff") + ".hl7");
                using (FileStream stream = new FileStream(femail, FileMode.CreateNew, FileAccess.Write, FileShare.None))
                {
                    using (StreamWriter writer = new StreamWriter(stream))
                    {
                        writer.Write(HL7result);
                    }
                }

                // The raw reply is written before the extracted XML, so a failure here still
                // leaves the .hl7 file in place.
                string femailb = Environment.ExpandEnvironmentVariables("%TEMP%\\RPC_SOLE\\SOLE-xmlresult-" + DateTime.Now.ToString("yyyyMMddHHmmssffff") + ".xml");
                using (FileStream stream = new FileStream(femailb, FileMode.CreateNew, FileAccess.Write, FileShare.None))
                {
                    using (StreamWriter writer = new StreamWriter(stream))
                    {
                        writer.Write(xml);
                    }
                }
            }
            catch (Exception e)
            {
            }

            return;
        }

        #endregion

    }

    enum RequiredAction
    {
        Login = 0,
        ChangePassword = 1,
        ResetPassword = 2
    }

    /// <summary>
    /// Dual interface: early-bound COM clients depend on the order of these members, so new members
    /// belong at the end.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IDRASARIO
    {
        string GetLastError();
        string PD_GetLastError();
        bool PD_Init(string projectId);
        bool PD_Start();
        void PD_Stop();
        string PD_GetVersionePorta();
        int PD_GetDemaConfig();
        string PD_GetCodiceSOLE(string userAslCode);
        string PD_SendMessageA(out int isStatusOk, out int status, string servizio, string mittenteCF, string mittenteRegione, string mittenteASL, string xmlExternalPrescription);
        string PD_SendMessageS(out int isStatusOk, out int status, string servizio, string mittenteCF, string mittenteRegione, string mittenteASL, string xmlExternalPrescription);
        string PD_GetWebServiceUrl(string regione, string ASL);
        string PD_GetWebServiceCertificatePEM(string servizio, string regione, string ASL);
    }
}
