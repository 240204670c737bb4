/*
 * Shows a QR code that starts a GIMA device exam (ECG, blood-pressure Holter or spirometry, chosen
 * by the `accScelto` code), then fetches the resulting report and passes it on. The constructor
 * works out the VAT number and cooperative VAT number of the practitioner, or of the patient's
 * titolare, and builds the QR code only when a VAT number and the patient tax code are both
 * present. `CreaQrCode` fills `_gimaPatientID` and `_transactionID`, which `btnContinua_Click`
 * later uses to query GIMAServices and pick a report, and `mostraReferto` hands that report to
 * `GIMAMethods`. Cancelling deletes the accertamento, and `bCloseForm` decides whether
 * `FormClosing` lets the window close.
 */
using Beans;
using Beans.Interface;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using MilleBridge;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using MilleECG.GIMA;
using QRCoder;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Utility;
using DAO.Millewin;
using Utility.Entities;

namespace MilleECG
{
    public partial class frmGIMA : Form
    {
        /// <summary>
        /// Optional logger; every use goes through `?.`, so a null helper only drops log lines.
        /// </summary>
        private DelegateLogHelper LogHelper { set; get; }
        /// <summary>
        /// Set only by `CreaQrCode`, so it stays null if no QR code was built, and
        /// `btnContinua_Click` then queries reports with a null ID.
        /// </summary>
        string _gimaPatientID;
        string _transactionID;
        System.Net.WebProxy _webProxy;
        IPaziente _paziente;
        IUser _practitioner;
        string _rowIdAccertamento;
        /// <summary>
        /// Becomes true after a confirmed cancel or a completed report operation;
        /// `frmGIMA_FormClosing` reads it to tell a programmatic close from a user close.
        /// </summary>
        bool bCloseForm;
        /// <summary>
        /// Taken when the form opens; reports created before this moment are rejected when the date
        /// check is on.
        /// </summary>
        DateTime _dataEsecuzione;
        /// <summary>
        /// Static, so every instance shares it and each new form overwrites the value held by any
        /// other open form.
        /// </summary>
        public static DBConnectionParams _connectionParams;
        /// <summary>
        /// Drives the window texts, the expected measure type and the operations offered on the
        /// report.
        /// </summary>
        private string _accScelto;

        public frmGIMA(string patientID, IUser practitioner, string rowIdAccertamento, DBConnectionParams cnnPar, DelegateLogHelper logHelper, System.Net.WebProxy webProxy, string accScelto)
        {
            // Must run first, because the branches below replace texts on controls that it
            // creates.
            InitializeComponent();

            _accScelto = accScelto;
            // Any code other than these three keeps the ECG texts from the designer and, in
            // `btnContinua_Click`, leaves the expected measure type empty.
            if (_accScelto == "7275")
            {
                this.Text = "Holter pressorio - GIMA";
                this.lblReq.Text = "Questo è il QRCode da inquadrare per avviare l'operazione di Holter pressorio sul tuo dispositivo:";
                this.label1.Text = "Una volta avviata la registrazione premi il tasto per continuare";
            }
            else if (_accScelto == "7166")
            {
                this.Text = "ECG - GIMA";
                this.lblReq.Text = "Questo è il QRCode da inquadrare per avviare l'operazione di ECG sul tuo dispositivo:";
                this.label1.Text = "Una volta terminata l'ECG premi il tasto per continuare";
            }
            else if (_accScelto == "7274")
            {
                this.Text = "Spirometria - GIMA";
                this.lblReq.Text = "Questo è il QRCode da inquadrare per avviare l'operazione di Spirometria sul tuo dispositivo:";
                this.label1.Text = "Una volta terminata la Spirometria premi il tasto per continuare";
            }

            LogHelper = logHelper;
            _webProxy = webProxy;

            IPatientAdapter<IPaziente> pat = new PazienteAdapter(cnnPar);
            _paziente = pat.GetPatientFromId(new IdMwPatient(patientID).IdStr);
            _practitioner = practitioner;
            _rowIdAccertamento = rowIdAccertamento;

            _connectionParams = cnnPar;

            _dataEsecuzione = DateTime.Now;

            string piva = String.Empty;
            // Doctors and paediatricians use their own VAT number; any other user type borrows the
            // VAT number of the patient's titolare.
            if (_practitioner.Tipo == TipoUtente.Medico || _practitioner.Tipo == TipoUtente.Pediatra)
            {
                piva = _practitioner.PartitaIva;
            }
            else
            {
                IUser titolare = new UserAdapter(cnnPar).GetUserFromId(_paziente.IDTitolare.IdStr);
                piva = titolare.PartitaIva;
            }

            txtPIVA.Text = piva;
            // With an empty VAT number the box is editable, aquamarine, shows the alert and offers
            // "Salva". Otherwise it is read-only, grey and offers "Abilita Modifica".
            // `btnSalvaIVA_Click` reads that button text as its mode.
            lblAlertPartitaIVA.Visible = String.IsNullOrEmpty(this.txtPIVA.Text);
            txtPIVA.ReadOnly = !String.IsNullOrEmpty(this.txtPIVA.Text);
            btnSalvaIVA.Text = String.IsNullOrEmpty(this.txtPIVA.Text) ? "Salva" : "Abilita Modifica";
            txtPIVA.BackColor = String.IsNullOrEmpty(this.txtPIVA.Text) ? System.Drawing.Color.Aquamarine : System.Drawing.Color.LightGray;

            // Looks up the cooperative VAT number for the same owner that supplied the VAT number.
            this.txtPIVACoop.Text = GIMAMethods.GetPIVACooperativa(_connectionParams, _practitioner.Tipo == TipoUtente.Medico || _practitioner.Tipo == TipoUtente.Pediatra ? _practitioner.IdMw : _paziente.IDTitolare);
            SettingsFieldsForPIVACoop();

            // A QR code is built only when both the VAT number and the patient tax code are
            // present; otherwise the red label explains which one is missing.
            if (String.IsNullOrEmpty(txtPIVA.Text))
            {
                lblQrCodeNonGenerabile.Visible = true;
            }
            else if (String.IsNullOrEmpty(_paziente.CodiceFiscale))
            {
                lblQrCodeNonGenerabile.Text = "QRCode non generabile in assenza del codice fiscale del paziente";
                lblQrCodeNonGenerabile.Visible = true;
            }
            else
            {
                CreaQrCode();
            }
        }

        /// <summary>
        /// Crea il QRCode per il servizio
        /// </summary>
        private void CreaQrCode()
        {
            try
            {
                // Only the exact value "yes" switches the patient identifier to the Millewin ID;
                // anything else, or no setting, uses the tax code.
                if ("yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "GIMA_patientid_is_mw_code")))
                {
                    _gimaPatientID = _paziente.IdMw.IdStr;
                }
                else
                {
                    _gimaPatientID = _paziente.CodiceFiscale;
                }

                // Joins the patient ID and the accertamento row ID with a dash (for example "123"
                // and "45" give "123-45"), then hex-encodes the result.
                string transactionID = _paziente.IdMw.IdStr + "-" + _rowIdAccertamento;
                transactionID = Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.StringToHex(transactionID);
                _transactionID = transactionID;

                // Fields in order: patient ID, surname, name, 0 for male or 1 otherwise, age,
                // birth date as yyyyMMdd, cooperative VAT number (or the VAT number if that is
                // empty), transaction ID, VAT number. A birth date of 1980-03-07 becomes
                // "19800307"; a missing date gives age "0" and "00000000".
                string qrCodeTxt = _gimaPatientID + ","
                                    + _paziente.Cognome + ","
                                    + _paziente.Nome + ","
                                    + (_paziente.Sesso == Sesso.Male ? "0" : "1") + ","
                                    + (_paziente.DataNascita == null ? "0" : GenericUtils.CalcolaEta((DateTime)_paziente.DataNascita).ToString()) + ","
                                    + (_paziente.DataNascita == null ? "0000" : ((DateTime)_paziente.DataNascita).ToString("yyyy"))
                                    + (_paziente.DataNascita == null ? "00" : ((DateTime)_paziente.DataNascita).ToString("MM"))
                                    + (_paziente.DataNascita == null ? "00" : ((DateTime)_paziente.DataNascita).ToString("dd")) + ","
                                    + (String.IsNullOrEmpty(txtPIVACoop.Text) ? txtPIVA.Text : txtPIVACoop.Text) + ","
                                    + transactionID + "," //transactionID
                                    + txtPIVA.Text;

                this.LogHelper?.LogDebug($"PatientID indicato dal qrCode: {_gimaPatientID}", null, "");

                this.LogHelper?.LogDebug($"qrCode: {qrCodeTxt}", null, "");

                // Hides the warning that the constructor may have shown before a later save made
                // the QR code possible.
                lblQrCodeNonGenerabile.Visible = false;
                picQRCode.Image = GeneraQRCode(qrCodeTxt);
                // Switches from the designer's CenterImage to Zoom so the bitmap is scaled to fit
                // the picture box.
                picQRCode.SizeMode = PictureBoxSizeMode.Zoom;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Metodo per la generazione del QRCode
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private Bitmap GeneraQRCode(string text)
        {
            // Error correction level Q, and `GetGraphic(10)` draws 10 pixels per module. The
            // generator, data and renderer are disposed here, but the returned bitmap is not, and
            // it stays with the picture box.
            using (QRCodeGenerator gen = new QRCodeGenerator())
            {
                using (QRCodeData code = gen.CreateQrCode(text, QRCodeGenerator.ECCLevel.Q))
                {
                    {
                        using (QRCode qr = new QRCode(code))
                        {
                            //16_10 Ingrandisce la dimensione del QRCode
                            return qr.GetGraphic(10);
                        }
                    }
                }
            }

        }

        private void btnAnnulla_Click(object sender, EventArgs e)
        {
            // If the user answers No, nothing changes and the form stays open;
            // `frmGIMA_FormClosing` relies on this to cancel the close.
            if (MessageBox.Show("Confermi l'annullamento dell'accertamento in corso?", "MilleDevice", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                //cancella l'accertamento
                try
                {
                    IAccertamentoPrescrAdapter<Accertamento> _accertamentoPrescrAdapter = new AccertamentoPrescrAdapter(_connectionParams);
                    // Loads the accertamento by row ID and patient ID, then deletes it on behalf
                    // of the practitioner.
                    _accertamentoPrescrAdapter.Delete(new List<Accertamento>() {
                        _accertamentoPrescrAdapter.GetAccertamentoByID(_rowIdAccertamento, _paziente.IdMw.IdStr)
                    }, _practitioner.IdMw, true);
                }
                catch (Exception ex)
                {
                    // A failed delete is only logged, so the form still closes below.
                    LogHelper?.LogError(ex.Message, ex, "");
                }

                // Set before `Close` so that `FormClosing` does not ask for confirmation a second
                // time.
                bCloseForm = true;
                this.Close();
            }
        }

        private void btnContinua_Click(object sender, EventArgs e)
        {
            try
            {
                // The cursor is restored in `finally` on every path, including the early return.
                this.Cursor = Cursors.WaitCursor;

                GIMAServices services = new GIMAServices(this.LogHelper);
                var referti = services.GetReferti(_gimaPatientID, _webProxy);
                // The date check stays on unless the regional setting is exactly "no"; a missing
                // or non-string value gives null and keeps it on.
                bool isActiveControlloDataEcgGima = !("no".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "GIMA_attiva_controllo_data_referto", "") as string));
                string misuraotreAtteso = String.Empty;
                // The measure type must match the report's `Measure_Type`; with an unknown code it
                // stays empty, so only reports with an empty type could match.
                if (_accScelto == "7275") //holter pressorio
                {
                    misuraotreAtteso = "abpm";
                }
                else if (_accScelto == "7166") //ECG12
                {
                    misuraotreAtteso = "ecg12";
                }
                else if (_accScelto == "7274") //spirometria
                {
                    misuraotreAtteso = "spirometry";
                }
                // Keeps reports of the expected type, newest first, and takes the first that
                // passes the date check. Example: the form opened at 10:00 UTC and the newest
                // report dates from 09:58, so that report is rejected, every older one is rejected
                // too, and the result is null.
                var referto = referti?.OfType<RefertoDaDispositivo>()
                                .Where(r => r.Measure_Type == misuraotreAtteso)
                                .OrderByDescending(r => r.Create_Time)
                                .FirstOrDefault(r => {
                                    if (isActiveControlloDataEcgGima)
                                    {
                                        // `Create_Time` is read as Unix seconds; both sides are
                                        // compared in UTC.
                                        if (_dataEsecuzione.ToUniversalTime() > DateTimeOffset.FromUnixTimeSeconds(r.Create_Time).UtcDateTime)
                                        {
                                            return false;
                                        }
                                    }
                                    return true;
                                });

                // Also reached when `GetReferti` returns null. The user can click again after a
                // few seconds, or cancel.
                if (referto == null)
                {
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg("btnContinua_Click", "Non è stato ricevuto un referto con data successiva a quella di apertura della form." + Environment.NewLine +
                                                                                               "Per usare un referto precedente disattivare il controllo da registro: mw_gate -> GIMA_attiva_controllo_data_referto = no", LogLevel.Warning);
                    MessageBox.Show($"Attenzione: referto non disponibile, è possibile ripetere l'operazione cliccando il tasto fra qualche secondo.{ Environment.NewLine }{ Environment.NewLine }Altrimenti interrompere il processo con il tasto 'Annulla'", "MilleDevice", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                mostraReferto(referto.Content_Base64, referto.File_Id, referto.Metadata);
            }
            catch (Exception ex)
            {
                LogHelper?.LogError(ex.Message, ex, "");
                MessageBox.Show($"Si è verificato un errore durante l'operazione di recupero del referto.", "MilleDevice", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Mostra la maschera per l'invio a centrale. 
        /// </summary>
        /// <param name="refertoBase64"></param>
        /// <param name="file_Id"></param>
        /// <param name="metaData"></param>
        private void mostraReferto(string refertoBase64, string file_Id, string metaData)
        {
            try
            {
                string[] operations;
                // Only doctors and paediatricians doing ECG (7166) or Holter (7275) get "Invia a
                // Centrale"; everyone else can only acquire or cancel.
                if (_practitioner.Tipo == TipoUtente.Medico || _practitioner.Tipo == TipoUtente.Pediatra)
                {
                    if (_accScelto == "7166" || _accScelto == "7275")
                    {
                        operations = new string[] { "Invia a Centrale", "Acquisisci", "Annulla" };
                    }
                    else
                    {
                        operations = new string[] { "Acquisisci", "Annulla" };
                    }
                }
                else
                {
                    operations = new string[] { "Acquisisci", "Annulla" };
                }

                // A true result means the operation finished, so the form closes without the
                // cancel prompt.
                if (GIMAMethods.showRefertoAndDoOperations(refertoBase64, file_Id, metaData, _transactionID, operations, _gimaPatientID, _practitioner, _paziente.IdMw, _rowIdAccertamento, _connectionParams, _accScelto) == true)
                {
                    bCloseForm = true;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                // Rethrown to `btnContinua_Click`, whose catch logs it and shows the generic error
                // message.
                throw ex;
            }
        }

        private void frmGIMA_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user close (for example the window's X) goes through the cancel prompt; any
            // other close reason, or a close after `bCloseForm` was set, passes through unchanged.
            if (!bCloseForm && e.CloseReason == CloseReason.UserClosing)
            {
                btnAnnulla_Click(sender, null);
                // If the user declined the prompt, `bCloseForm` is still false and the close is
                // cancelled.
                e.Cancel = !bCloseForm;
            }
        }

        private void btnSalvaIVA_Click(object sender, EventArgs e)
        {
            // The button text acts as a two-state switch: "Abilita Modifica" only unlocks the box,
            // and "Salva" validates and stores the value.
            if (!btnSalvaIVA.Text.Equals("Salva")) 
            {
                this.txtPIVA.ReadOnly = false;
                this.txtPIVA.Focus();
                this.btnSalvaIVA.Text = "Salva";
                this.txtPIVA.BackColor = System.Drawing.Color.Aquamarine;
                return;
            }
            if (String.IsNullOrEmpty(this.txtPIVA.Text))
            {
                MessageBox.Show("Partita IVA non valorizzata.", "MilleDevice", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Needs exactly 11 characters and only digits; an empty box was rejected just above.
            if (this.txtPIVA.Text.Length != 11)
            {
                MessageBox.Show("Lunghezza partita IVA non valida (11 caratteri).", "MilleDevice", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (!GenericUtils.IsNumber(this.txtPIVA.Text))
            {
                MessageBox.Show("La partita IVA deve essere composta da soli numeri.", "MilleDevice", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            using (UserAdapter _userAdapter = new UserAdapter(_connectionParams))
            {
                // Writes to the same user whose VAT number the constructor showed: the
                // practitioner, or the patient's titolare. Only the "ut_pi" field is updated.
                if (_practitioner.Tipo == TipoUtente.Medico || _practitioner.Tipo == TipoUtente.Pediatra)
                {
                    _practitioner.PartitaIva = this.txtPIVA.Text;
                    _userAdapter.UpdateUserByUserid(_userAdapter.ConvertToUsers(_practitioner), true, "ut_pi");
                }
                else
                {
                    IUser practTitolare = _userAdapter.GetUserFromId(_paziente.IDTitolare.IdStr);
                    practTitolare.PartitaIva = this.txtPIVA.Text;
                    _userAdapter.UpdateUserByUserid(_userAdapter.ConvertToUsers(practTitolare), true, "ut_pi");
                }
                MessageBox.Show("La partita IVA è stata aggiornata.", "MilleDevice", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            this.btnSalvaIVA.Text = "Abilita Modifica";
            this.txtPIVA.ReadOnly = true;
            this.txtPIVA.BackColor = System.Drawing.Color.LightGray;

            // Rebuilds the QR code so that the new VAT number appears in both VAT fields of the
            // payload.
            CreaQrCode(); //ricrea il qrCode con le nuove informazioni
        }

        private void btnSalvaPIVACoop_Click(object sender, EventArgs e)
        {
            if (!btnSalvaPIVACoop.Text.Equals("Salva"))
            {
                this.txtPIVACoop.ReadOnly = false;
                this.txtPIVACoop.Focus();
                this.btnSalvaPIVACoop.Text = "Salva";
                this.txtPIVACoop.BackColor = System.Drawing.Color.White;
                return;
            }
            // An empty value is allowed and is saved as is; only a non-empty value must be 11
            // digits.
            if (!String.IsNullOrEmpty(this.txtPIVACoop.Text))
            {
                if (this.txtPIVACoop.Text.Length != 11)
                {
                    MessageBox.Show("Lunghezza partita IVA non valida (11 caratteri).", "MilleDevice", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (!GenericUtils.IsNumber(this.txtPIVACoop.Text))
                {
                    MessageBox.Show("La partita IVA deve essere composta da soli numeri.", "MilleDevice", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }

            using (MilleDbStorage _accAdapter = new MilleDbStorage(_connectionParams))
            {
                // Stored as the "piva_coop" user option under the same owner ID that
                // `GetPIVACooperativa` was called with in the constructor.
                _accAdapter.SetUserOpzioni(_practitioner.Tipo == TipoUtente.Medico || _practitioner.Tipo == TipoUtente.Pediatra ? _practitioner.IdMw.IdStr : _paziente.IDTitolare.IdStr, this.txtPIVACoop.Text, "piva_coop");
                MessageBox.Show("La partita IVA della cooperativa è stata aggiornata.", "MilleDevice", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // Refreshes lock, colour, alert and layout from the value just saved.
            SettingsFieldsForPIVACoop();

            // This checks the VAT number and the patient tax code before rebuilding, as the
            // constructor does.
            if (!String.IsNullOrEmpty(txtPIVA.Text) && !String.IsNullOrEmpty(_paziente.CodiceFiscale)) //se c'è la PIVA provo a creare il QRCode
            {
                CreaQrCode(); //ricrea il qrCode con le nuove informazioni
            }
        }

        private void SettingsFieldsForPIVACoop()
        {
            // When the cooperative VAT number is empty, the alert is shown and the row is moved 20
            // px lower to leave room for it; once it is filled, the alert hides and the row moves
            // up to the alert's top. Example: with the alert at Top 71, empty gives label 94 and
            // box/button 91, and filled gives label 74 and box/button 71.
            lblAlertPIVACoop.Visible = String.IsNullOrEmpty(txtPIVACoop.Text);
            this.txtPIVACoop.ReadOnly = !String.IsNullOrEmpty(txtPIVACoop.Text);
            this.btnSalvaPIVACoop.Text = String.IsNullOrEmpty(txtPIVACoop.Text) ? "Salva" : "Abilita Modifica";
            this.txtPIVACoop.BackColor = String.IsNullOrEmpty(txtPIVACoop.Text) ? System.Drawing.Color.White : System.Drawing.Color.LightGray;
            lblPIvaCoop.Top = lblAlertPIVACoop.Top + 3 + (String.IsNullOrEmpty(txtPIVACoop.Text) ? 20 : 0);
            txtPIVACoop.Top = lblAlertPIVACoop.Top + (String.IsNullOrEmpty(txtPIVACoop.Text) ? 20 : 0);
            btnSalvaPIVACoop.Top = lblAlertPIVACoop.Top + (String.IsNullOrEmpty(txtPIVACoop.Text) ? 20 : 0);
        }
    }
}
