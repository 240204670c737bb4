/*
 * Handles what happens once a device report arrives. showRefertoAndDoOperations shows the report
 * image with custom buttons and acts on the label pressed: it stores an exam record with a PDF
 * attachment (CreaAccertamento), opens the centre form, or starts certificate creation.
 * Certificate creation goes through CreaJson, which loads a JSON catalogue beside the executable,
 * picks a list by exam code and lets the user choose in frmSceltaCertificato. CreazioneCertificato
 * then hands that choice to a certificate helper. getHtmlFromMetadata renders device metadata to
 * HTML through an XSLT and embeds the original parameters in a JSON script block, which
 * getDataFromHtml reads back. CreaAccertamento returns the stored record id through a ref
 * parameter, and later steps reuse it.
 */
using Beans;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using MilleBridge;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using MilleBridge.DBModel;
using Microsoft.Win32;
using MilleECG.GIMA;
using Elvetia.Millewin.Contract;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Utility;

namespace MilleECG.GIMA
{
    /// <summary>
    /// Every member is static and the class keeps no state between calls.
    /// </summary>
    class GIMAMethods
    {
        /// <summary>
        /// Shows the base64 report as image bytes and branches on the label of the pressed button,
        /// not its position, so buttonNames must hold the exact labels compared below. Returns true
        /// when acquisition finishes, when the centre form closes with OK, when the dialog is
        /// closed, or when a button with another label is pressed. Returns false after certificate
        /// creation or when the centre form ends without OK. The finally block restores the cursor
        /// on every path.
        /// </summary>
        public static bool showRefertoAndDoOperations(string refertoBase64, string file_Id, string metaData,
            string transactionId, string[] buttonNames, string gimaPatientID, Beans.IUser practitioner,
            IdMwPatient pazienteId, string rowIdAccertamento, DBConnectionParams connectionParams, 
            string accScelto) 
        {
            try
            {
                var mbf = new MilleBrowser.MilleBrowserForm();
                // A malformed base64 string throws FormatException here, before any dialog opens,
                // and the catch passes it on to the caller.
                byte[] referto_png = Convert.FromBase64String(refertoBase64);
                // 'result' indica l'indice del bottone premuto o -1 per il (Close)
                int result = mbf.ShowDialogBytes( referto_png, "Rapporto generato dal dispositivo",
                                                    customButtonNames: buttonNames);
                // The wait cursor covers the database, file and session work that follows the
                // dialog.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // result is -1 when the dialog is closed without a button, and that test runs
                // first so buttonNames is never indexed with -1. Example: buttonNames
                // {"Acquisisci","Invia a Centrale"} with result 1 sets only
                // isInviaACentralePressed.
                bool isAcquisisciPressed = result != -1 && "Acquisisci".Equals(buttonNames[result]);
                bool isInviaACentralePressed = result != -1 && "Invia a Centrale".Equals(buttonNames[result]);
                bool isCreaCertificatoPressed = result != -1 && "Crea certificato".Equals(buttonNames[result]);

                if (isAcquisisciPressed)
                {
                    // rowIdAccertamento is passed by ref, so after this call it holds the stored
                    // record id that CreazioneCertificato below receives. Passing true for
                    // visibileInMW leaves the parent field empty.
                    CreaAccertamento(
                            Convert.FromBase64String(refertoBase64),
                            metaData, practitioner, pazienteId, 
                            ref rowIdAccertamento,  connectionParams,
                            true, gimaPatientID, file_Id, transactionId, accScelto);
                        
                    // Only doctor-type users are offered certificate creation here; all other
                    // users just get the success message.
                    if (practitioner.Tipo == TipoUtente.MEDICO || practitioner.Tipo == TipoUtente.MEDICO_ACCETTAZIONE)
                    {
                        if (MessageBox.Show("Vuoi refertare in autonomia il rapporto ricevuto con uno dei certificati previsti?", "Creazione certificati", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                        {
                            // The result of certificate creation is ignored, so the acquisition
                            // branch still returns true.
                            CreazioneCertificato(pazienteId.IdEsa, rowIdAccertamento, practitioner, transactionId, accScelto);
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("Acquisizione terminata con successo.");
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Acquisizione terminata con successo.");
                    }
                    return true;
                }
                else if (isInviaACentralePressed)
                {
                    // The centre form receives the same identifiers plus the shared log helper and
                    // web proxy. Any result other than OK falls through to return false.
                    var cdr = new frmCentraleDiRefertazione(gimaPatientID, practitioner, pazienteId, file_Id, metaData, rowIdAccertamento, connectionParams, MilleECG.LogHelper, MilleECG.WebProxy, transactionId, accScelto);
                    cdr.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                    cdr.ShowDialog();
                    if (cdr.DialogResult == System.Windows.Forms.DialogResult.OK)
                        return true;
                }
                else if (isCreaCertificatoPressed)
                {
                    // No record is created on this path, so the certificate uses rowIdAccertamento
                    // exactly as the caller supplied it.
                    CreazioneCertificato(pazienteId.IdEsa, rowIdAccertamento, practitioner, transactionId, accScelto);
                }
                else
                {
                    // CLOSE
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Builds the certificate request as indented JSON. Returns an empty string when the
        /// catalogue file is missing, the exam code has no list, or the user cancels the choice.
        /// Example: accScelto "7274" takes the spiro list; the user picks a name, and that entry's
        /// Nome and Codice become CertName and CertCode.
        /// </summary>
        public static string CreaJson(string pazienteId, string rowIdAccertamento, string accScelto)
        {
            try
            {
                // The catalogue is read from disk on every call, from a GIMA folder under the
                // application base directory.
                string jsonPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GIMA", "CertificatiGIMA.json");
                if (File.Exists(jsonPath))
                {
                    var certificatiGIMA = JsonConvert.DeserializeObject<CertificatiGIMA>(File.ReadAllText(jsonPath));
                    List<Certificato> listaCertificati = null;
                    switch (accScelto) {
                        case "7166":
                        case "7167":
                            listaCertificati = certificatiGIMA.ecg; break;
                        case "7274":
                            listaCertificati = certificatiGIMA.spiro; break;
                        case "7275":
                        case "7276":
                            listaCertificati = certificatiGIMA.holter; break;
                        default:
                            return string.Empty;
                    }
                    // If the selected list is absent from the JSON, listaCertificati is null and
                    // Select throws ArgumentNullException, which the catch rethrows.
                    var certNames = listaCertificati.Select(c => c.Nome).ToList();
                    Certificato chosenCert = null;
                    // With an empty list the dialog has no selection and Crea does nothing, so
                    // only Annulla or closing the window leaves it.
                    var chooseWindow = new frmSceltaCertificato(certNames);
                    chooseWindow.StartPosition = FormStartPosition.CenterScreen;
                    chooseWindow.ShowDialog();
                    if (chooseWindow.DialogResult == DialogResult.OK) {
                        string chosenCertName = chooseWindow.SelectedOption;
                        // Matching is by name, so if names repeat, the first entry's code is used.
                        chosenCert = listaCertificati.First(c => c.Nome == chosenCertName);
                    } else {
                        // operazione annullata dall'utente
                        return string.Empty;
                    }
                    // CodicePaziente receives whatever patient id the caller passed;
                    // CreazioneCertificato passes IdEsa. The title and version are fixed values.
                    var certificatoBase = new CertificatoBase();
                    certificatoBase.TipologiaCertificato = "GIMA";
                    certificatoBase.TitoloFinesta = "Referto - Seleziona il certificato richiesto";
                    certificatoBase.RowIdAccertamento = rowIdAccertamento;
                    certificatoBase.CodicePaziente = pazienteId;
                    certificatoBase.Versione = "1.0";
                    certificatoBase.CertName = chosenCert.Nome;
                    certificatoBase.CertCode = chosenCert.Codice;

                    var jsonSerializerSettings = new JsonSerializerSettings();
                    jsonSerializerSettings.Formatting = Newtonsoft.Json.Formatting.Indented;
                    return JsonConvert.SerializeObject(certificatoBase, jsonSerializerSettings);
                }
            }
            catch (Exception exc1)
            {
                throw exc1;
            }

            return string.Empty;
        }

        /// <summary>
        /// Round-trips through JSON: CreaJson serializes a CertificatoBase, which is deserialized
        /// here to read the certificate name, patient code and record id. Returns false only when
        /// CreaJson gives an empty string. Otherwise it initialises the helper, connects with the
        /// practitioner's credentials, requests the certificate, disconnects and returns true.
        /// </summary>
        public static bool CreazioneCertificato(string pazienteIdEsa, string rowIdAccertamento, Beans.IUser practitioner, string transactionId, string accScelto)
        {
            // Creiamo il json
            string json = GIMAMethods.CreaJson(pazienteIdEsa, rowIdAccertamento, accScelto);
            if (string.IsNullOrEmpty(json))
            {
                return false;
            }

            // Decodifichiamo il json
            var certificato = JsonConvert.DeserializeObject<CertificatoBase>(json);

            // Creiamo il certificato
            Utility.MilleCertificati mcert = new Utility.MilleCertificati();
            // Reads a string value from a machine-wide registry key; client_id is null when the
            // key or the value is absent.
            string client_id = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Elvetia-Dedalus\OPZIONI", "mcchn_idntfctr", null) as string;
            mcert.Init("milleecg", client_id);
            // Init runs before Connect, and the session is closed right after MakeCertificate.
            mcert.Connect(practitioner.Username, practitioner.Password);

            mcert.MakeCertificate(certificato.CertName, certificato.CodicePaziente, transactionId, certificato.RowIdAccertamento);
            mcert.Disconnect();
            return true;
        }


        /// <summary>
        /// Creates or updates an exam record, saves the report bytes as a PDF attachment keyed by
        /// the record id, refreshes the exam tab in a separate session, and writes the id back to
        /// rowIdAccertamento. With an empty rowIdAccertamento a new record gets a unique id, the
        /// current time, the practitioner and the patient; otherwise the existing record is loaded.
        /// Returns true on success; exceptions are rethrown.
        /// </summary>
        public static bool CreaAccertamento(byte[] referto, String metaData, Beans.IUser practitioner,
            IdMwPatient pazienteId, ref string rowIdAccertamento, DBConnectionParams connectionParams,
            bool visibileInMW, string gimaPatientID, string file_Id, string transactionId, string codiceAccScelto)
        {
            bool result = false;
            try
            {
                IAccertamentoPrescrAdapter<Accertamento> accertamentoAdapter = new AccertamentoPrescrAdapter(connectionParams);
                Accertamento a = new Accertamento();
                if (string.IsNullOrEmpty(rowIdAccertamento))
                {
                    a.DataEsecuzione = DateTime.Now;
                    a.IdMedico = practitioner.IdMw;
                    a.IdPazienteMw = pazienteId;
                    a.Id = GetIdUnivocoPerAccertamento(pazienteId.IdStr, connectionParams);
                    a.IdProblema = "01";
                }
                else
                {
                    if (referto != null)
                        a.IdAccertamentoPadre = string.Empty;
                    // The row id is normalised through IdMwUser before the lookup; if no record
                    // matches, a is null and the assignments below throw.
                    a = accertamentoAdapter.GetAccertamentoByID(new IdMwUser(rowIdAccertamento).IdStr, pazienteId.IdStr);
                }
                // The parent field ends up empty when visibileInMW is true and "GIMA" when false,
                // replacing any value loaded from an existing record.
                if (visibileInMW)
                {
                    a.IdAccertamentoPadre = string.Empty;
                }
                else
                {
                    a.IdAccertamentoPadre = "GIMA";
                }

                // With metadata, the result becomes the generated HTML with embedded parameters
                // and the short value becomes "->". Without metadata, a loaded record keeps its
                // previous result.
                if (!string.IsNullOrEmpty(metaData))
                {
                    a.Risultato = getHtmlFromMetadata(metaData, gimaPatientID, file_Id, transactionId);
                    a.ValoreBreve = "->";
                }

                #region Nota per il medico, da M@W
                // Applies only to CONTABILE users updating an existing record. A non-blank note is
                // put before the result inside an HTML comment with NOTA_MW markers, so it is kept
                // in the text but not rendered. Example: the note "chiamare" prefixes "<!--
                // NOTA_MW:chiamareNOTA_MW -->".
                if (practitioner.Tipo == TipoUtente.CONTABILE && !String.IsNullOrEmpty(rowIdAccertamento))
                {
                    string noteM = Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.ShowInputBox("Informazione opzionale" + Environment.NewLine + "Inserire una nota per il medico:", "Nota per il medico", MessageBoxButtons.OKCancel, "", "", -1, true, "", false).Trim();
                    if (!string.IsNullOrWhiteSpace(noteM))
                    {
                        a.Risultato = "" + string.Format("<!-- NOTA_MW:{0}NOTA_MW -->", noteM) + a.Risultato;
                    }
                }
                #endregion

                // The record is stored under the chosen exam code before the attachment is built;
                // the attachment reuses a.Id as its key.
                accertamentoAdapter.Store(a, false, codiceAccScelto);

                // Salvataggio del referto
                if (referto != null)
                {
                    // The bytes go first to a temp file whose name carries a timestamp to the
                    // second, and always get a .pdf extension whatever the content.
                    string file = Path.Combine(Path.GetTempPath(), "MilleDevice_(" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ").pdf");
                    File.WriteAllBytes(file, referto);
                    string localDir = GenericUtils.GetDirImmagini();
                    string localFileName = Path.GetFileName(file);
                    localFileName = Path.Combine(localDir, localFileName);

                    // A non-clashing name is needed because File.Copy without the overwrite flag
                    // throws when the target already exists.
                    localFileName = Tools.GetUniqueFilename(localFileName);
                    File.Copy(file, localFileName);
                    if (File.Exists(file))
                    {
                        File.Delete(file);
                    }

                    // The attachment shares the record's Id, patient and doctor, and uses the
                    // cart_accert reference, PDF type and page 0.
                    Allegato allegato = new Allegato
                    {
                        IdPazienteMw = pazienteId,
                        IdMedico = practitioner.IdMw,
                        Id = a.Id,
                        DataInserimento = DateTime.Now,
                        DataAggiornamento = DateTime.Now,
                        Pagina = 0,
                        Riferimento = "cart_accert",
                        NomeFile = Path.GetFileName(localFileName),
                        FullPathName = localFileName,
                        NomeDirectory = localDir,
                        Tipo = TipoAllegato.PDF,
                        Annotazione = "Rapporto da DEVICE - GIMA",
                        Testo = null
                    };

                    AllegatiAdapter ad = new AllegatiAdapter(connectionParams);
                    List<Allegato> list = new List<Allegato>();
                    list.Add(allegato);
                    ad.Store(list, true);
                }

                // A separate session is opened with the practitioner's credentials only to refresh
                // the exam tab, then closed.
                IMillewin millewin = new DAO.Millewin.Millewin();
                millewin.Connetti("ECG GIMA", string.Empty, practitioner.Username, practitioner.Password, null);
                millewin.RefreshTabAccertamentiMW();
                millewin.Disconnetti();

                // The ref parameter changes only after every step has succeeded, so on an
                // exception the caller keeps its original value.
                rowIdAccertamento = a.Id;
                result = true;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }


        /// <summary>
        /// Reads an embedded resource as text. The resource name is the assembly name, an optional
        /// subfolder and the resource name, joined by dots. Example: subFolder "GIMA" and "x.xsl"
        /// in assembly A look up "A.GIMA.x.xsl"; a blank subFolder drops the middle part. An
        /// unknown name yields a null stream, and the StreamReader constructor then throws.
        /// </summary>
        internal static string GetFromResources(string resourceName, string subFolder)
        {
            var thisExe = Assembly.GetExecutingAssembly();
            var assemblyName = thisExe.GetName().Name;
            using (Stream stream = thisExe.GetManifestResourceStream(assemblyName + "." +
                (string.IsNullOrWhiteSpace(subFolder) ? string.Empty : subFolder + ".") + resourceName))
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Draws ids from getUid6 until the lookup for that patient returns null. Uniqueness is
        /// checked per patient only, and the loop repeats as long as it keeps hitting existing ids.
        /// </summary>
        public static string GetIdUnivocoPerAccertamento(string idPaziente, DBConnectionParams connectionParams)
        {
            // Creiamo l ID dell'accertamento
            string idAccertamento;
            bool idFree;
            do
            {
                idAccertamento = MilleBridgeUtility.getUid6();
                Accertamento accertamento;
                IAccertamentoPrescrAdapter<Accertamento> ad1 = new AccertamentoPrescrAdapter(connectionParams);
                accertamento = ad1.GetAccertamentoByID(idAccertamento, idPaziente);
                idFree = accertamento == null ? true : false;
            } while (!idFree);
            return idAccertamento;
        }


        /// <summary>
        /// Converts the metadata JSON to XML, removes invalid characters, applies an XSLT from the
        /// resource manager and puts a doctype in front. The original parameters, including the
        /// unmodified metaData string with its info field, then go into a JSON script block so
        /// getDataFromHtml can recover them. Malformed JSON throws JsonReaderException to the
        /// caller.
        /// </summary>
        private static string getHtmlFromMetadata(string metaData, 
            string gimaPatientID, string file_Id, string transaction_id)
        {
            try
            {
                var metadataObj = JsonConvert.DeserializeObject<JObject>(metaData);
                // info è un campo di testo troppo lungo rispetto ai campi stampabili da Millewin
                // per questo motivo viene tolto dall'HTML di output
                if (metadataObj.ContainsKey("info"))
                    metadataObj.Remove("info");
                // The JSON object becomes XML under a single root element named MetaData.
                XmlDocument metaDataXml = JsonConvert.DeserializeXmlNode(metadataObj.ToString(), "MetaData");
                string metaData_xml_cleaned = MilleUtils.RemoveXmlInvalidChar(metaDataXml.OuterXml);
                string todoGIMAMetadata_to_HTML_xsl = ManagerProxy.getInstance().XsltManager.getResource("TODO_GIMA_METADATA_to_HTML.xsl");
                XmlDocument xRes = new XmlDocument();
                xRes.LoadXml(MilleUtils.TransformXml(metaData_xml_cleaned, todoGIMAMetadata_to_HTML_xsl, ManagerProxy.getInstance().XmlResolver));

                // The doctype is added as plain text in front of the serialized XML, after escaped
                // characters are decoded.
                string htmlContent = "<!DOCTYPE html>" + GenericUtils.DecodeXmlEscapedCharsForJson(xRes.OuterXml);
                JObject docraptorParams = new JObject {
                    ["File_Id"] = file_Id,
                    ["MetaData"] = metaData,
                    ["Gima_Patient_Id"] = gimaPatientID,
                    ["Transaction_Id"] = transaction_id

                };
                string htmlJson = @"<script type=""application/json"" id=""diagnosi-json"">" + docraptorParams.ToString() + @"</script></html>";
                // Every "</html>" is replaced, placing the script block just before a new closing
                // tag; output without that tag carries no embedded parameters.
                return htmlContent.Replace("</html>", htmlJson);
            } catch (JsonReaderException exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Reverses the embedding done by getHtmlFromMetadata. All four outputs are empty strings
        /// when either marker is missing. A key absent from the JSON yields null for that output,
        /// and invalid JSON between the markers throws.
        /// </summary>
        public static void getDataFromHtml(string htmlContent, 
            out string metaData, out string gimaPatientID, out string file_Id, out string transaction_id)
        {
            file_Id = string.Empty;
            metaData = string.Empty;
            gimaPatientID = string.Empty;
            transaction_id = string.Empty;
            string chiaveIn = @"<script type=""application/json"" id=""diagnosi-json"">";
            string chiaveOut = "</script>";
            int posIn = htmlContent.IndexOf(chiaveIn);
            if (posIn < 0)
            {
                return;
            }
            // Moves past the opening tag so the search for </script> starts inside the block.
            // Example: the tag found at 10 (length 51) gives posIn 61; with </script> at 130 the
            // substring is (61, 69).
            posIn += chiaveIn.Length;
            int posOut = htmlContent.IndexOf(chiaveOut, posIn);
            if (posOut < 0)
            {
                return;
            }
            JObject docraptorParams = JObject.Parse(htmlContent.Substring(posIn, posOut - posIn).Trim());
            file_Id = docraptorParams.Value<string>("File_Id");
            metaData = docraptorParams.Value<string>("MetaData");
            gimaPatientID = docraptorParams.Value<string>("Gima_Patient_Id");
            transaction_id = docraptorParams.Value<string>("Transaction_Id");
        }

        /// <summary>
        /// Returns the value of the first piva_coop option for the user, or an empty string when
        /// there is none. The storage object is disposed on both paths.
        /// </summary>
        public static string GetPIVACooperativa(DBConnectionParams connectionParams, IdMwUser userid)
        {
            using (var ms = new MilleDbStorage(connectionParams))
            {
                var arrOpzioni = ms.GetGenericUserOpzioni(userid.IdStr, " opzione = 'piva_coop' ");
                if (arrOpzioni.Count > 0)
                {
                    return arrOpzioni[0].valore;
                }
            }
            return string.Empty;
        }
    }
}
