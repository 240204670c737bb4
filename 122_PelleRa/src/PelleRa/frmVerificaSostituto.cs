/*
 * Lets a doctor check, through the NORLEBEX services held by objMain, whether a substitute doctor
 * is authorised, and optionally store the result as the user option "AutorizzaRicetteNorlebex".
 * The constructor loads the current user from the Mille database, reads that user's card PIN and
 * serial number from an XML file and sets up the services. Load then shows the controls for the
 * user's role and fills the combo with linked doctors. Verifica builds the doctor and citizen
 * codes from the role and the selection, calls callServiceAutorizzazioni and prints the reply.
 * SalvaPerPaziente may then reveal the save button, whose handler writes the verdict for the
 * doctor remembered in idMwMedicoSelezionato.
 */
namespace PelleRa {
  using Beans;
  using Beans.Interface;
  using CardManagerServices.Cm;
  using Eu.Teltaza.MilleCommons.Utility;
  using MilleBridge;
  using MilleBridge.Adapter;
  using MilleBridge.Queue;
  using Elvetia.Log;
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Net;
  using System.Text;
  using System.Windows.Forms;
  using System.Xml.Serialization;
  using log4net;
  using Utility;
  using System.Data;
  using Eu.Teltaza.MilleCommons.Beans;
  using PelleRa.gestoreAutorizzazioniReference;
  using Eu.Teltaza.MilleCommons.Beans.Beans;
  using MilleBridge.DBModel;

  public partial class frmVerificaSostituto : Form {
    /// <summary>
    /// Identity of the logged-in user, passed in by the caller; it is used to load the user record
    /// and to look up linked doctors.
    /// </summary>
    private IdMwUser IdMwUser;
    private DBConnectionParams DbParams;
    private Main objMain;
    /// <summary>
    /// Filled once by GetCardData; once the PIN is non-empty, later GetCardData calls return true
    /// without reading the file again.
    /// </summary>
    private string sCardPIN = null;
    private string sCardSerialNumber = null;
    private IUser user;
    /// <summary>
    /// Verdict of the last verification; btnSalvaPerCittadino_Click saves it as "S" or "N".
    /// </summary>
    bool isAbilitatoPuntuale = false;
    /// <summary>
    /// Set only in SalvaPerPaziente when the save button is shown; CleanStatoAutorizzazioriPage
    /// empties it.
    /// </summary>
    string idMwMedicoSelezionato = null;
    private WebProxy proxy;
    /// <summary>
    /// Static, so each new instance re-registers the logger in its constructor and replaces this
    /// field.
    /// </summary>
    private static ILog logger;

    #region Strutture inizializzazioni

    public frmVerificaSostituto(IdMwUser _userid, WebProxy _proxy) {
      InitializeComponent();

      this.Cursor = Cursors.WaitCursor;

      this.IdMwUser = _userid;
      proxy = _proxy;
      // This local holds the log file path under the application's "Configurazioni" folder, which
      // is why the static field below is reached as frmVerificaSostituto.logger.
      var logger = System.IO.Path.Combine(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Configurazioni"), "PelleRa_Logger.log");
      Elvetia.Log.LoggerManager.AddToLogger("PelleRa", new System.IO.FileInfo(logger));
      frmVerificaSostituto.logger = LogManager.GetLogger("PelleRa", "PelleRa");

      // Inizializzo i parametri
      DbParams = global::Utility.GenericUtils.GetParamsFromMillePs_dsn(global::Utility.GenericUtils.MilleDbCnnString());
      using (var adapter = new UserAdapter(DbParams)) {
        // The user's Tipo decides the layout and the meaning of each verification; CodiceFiscale
        // and CodiceAsl feed the service setup.
        user = adapter.GetUserFromId(IdMwUser.IdStr);
      }

      // Runs before the form is shown; if it stops early, objMain stays null.
      InizializeServicesNORLEBEX(user.CodiceFiscale, user.CodiceAsl);

      this.Cursor = Cursors.Default;
    }

    private void InizializeServicesNORLEBEX(string codiceFiscaleMedico, string codiceAslMedico) {

      // Without card data the services are not set up and the form is closed when it loads.
      if (!GetCardData(codiceFiscaleMedico)) {
        System.Windows.Forms.MessageBox.Show("Operazione non consentita!", Utility.alert_header);
        return;
      }

      // Inizializza Configurazione iniziale di NORLEBEX
      objMain = new Main();
      objMain.SetCardData(sCardPIN, sCardSerialNumber);
      string inizializzaNORLEBEX = objMain.InizializzaNORLEBEXServices(codiceFiscaleMedico, codiceAslMedico);
    }
    #endregion

    #region Codice Gestione Card
    bool GetCardData(String codFis) {

      if (string.IsNullOrEmpty(sCardPIN)) {
        // The path is relative to the working directory: for codFis "ABC" it reads temp//ABC.xml.
        // If the file is empty, the method returns false.
        string sCardXml = System.IO.File.ReadAllText("temp//" + codFis + ".xml");
        if (!string.IsNullOrEmpty(sCardXml)) {
          // ReadXml deserialises the text as CardData; the PIN is converted with esa2string before
          // it is stored.
          CardData crd = ReadXml(sCardXml);
          sCardPIN = crd.Pin.esa2string();
          sCardSerialNumber = crd.SerialNumber;
          return true;
        } else {
          return false;
        }
      }
      return true;
    }

    CardData ReadXml(String input) {
      // The text is turned into bytes so that XmlSerializer can read it from a stream.
      byte[] byteArray = Encoding.ASCII.GetBytes(input);
      MemoryStream stream = new MemoryStream(byteArray);
      XmlSerializer ser = new XmlSerializer(typeof(CardData));
      return (CardData)ser.Deserialize(stream);
    }
    #endregion Codice gestione Card

    private void frmVerificaSostituto_Load(object sender, EventArgs e) {
      // objMain is null when the card data was missing, so the form closes before anything is
      // loaded.
      if (objMain == null) {
        this.Close();
        return;
      }
      this.Cursor = Cursors.WaitCursor;
      try {
        // Only MedicoAssistenza counts as titolare here; every other type gets the label layout
        // and a list of titolari.
        AbilitaVerificaPuntuale(user.Tipo == TipoUtente.MedicoAssistenza);
        CaricaMediciAssociati(user.Tipo == TipoUtente.MedicoAssistenza);
        // Exactly one source ends up checked: the list when the combo has entries, otherwise
        // manual entry. Setting Checked raises the matching CheckedChanged handler, which enables
        // the right input.
        rbDaDB.Checked = (cbMediciAssociati.Items.Count > 0);
        rbInserisciCF.Checked = !(cbMediciAssociati.Items.Count > 0);
      } catch (Exception ex) {
        System.Windows.Forms.MessageBox.Show(ex.Message);
      } finally {
        this.Cursor = Cursors.Default;
      }
    }
    private void AbilitaVerificaPuntuale(bool isTitolare) {
      // For a non-titolare, the label sits at the same spot as rbDaDB and replaces it, so only the
      // combo remains. The hidden radio buttons still carry the Checked state set in Load.
      lblVerificatore.Visible = !isTitolare;
      rbInserisciCF.Visible = isTitolare;
      tbCodiceFiscale.Visible = isTitolare;
      rbDaDB.Visible = isTitolare;
    }
    private void CaricaMediciAssociati(bool isTitolare) {
      // The combo is cleared first, so a failed lookup leaves it empty; Load then selects manual
      // entry.
      cbMediciAssociati.Items.Clear();
      List<IUser> listaUtenti = new List<IUser>();
      try {
        if (isTitolare) {
          List<IdMwUser> listaId = new List<IdMwUser>();

          using (var queueAdapter = new AdoUserDao(DbParams)) {
            // For a titolare, this lists the ids linked through Figure_Fi_Medi. Each one is loaded
            // with FindById, and only those of type MedicoAssociato are kept.
            listaId = queueAdapter.GetUserIdMwListFromFigure_Fi_Medi(IdMwUser);
            foreach (var item in listaId) {
              IUser m = queueAdapter.FindById(item);
              if (m.Tipo == TipoUtente.MedicoAssociato) {
                listaUtenti.Add(m);
              }
            }// Fine foreach Item
          }// Fine using queueAdapter  
        }// Fine if isTitolare
        else {
          using (var adapter = new UserAdapter(DbParams)) {
            // For any other user, this lists the titolari the user is associated with. It skips
            // the user's own entry and reloads each MedicoAssistenza by fiscal code.
            List<IUser> listaAssociati = adapter.GetTitolariACuiSonoAssociato(IdMwUser);
            List<string> listaCodFisAssociati = new List<string>();
            foreach (var item in listaAssociati) {
              if (item.IdMw.IdStr == IdMwUser.IdStr) {
                continue;
              }
              if (item.Tipo == TipoUtente.MedicoAssistenza) {
                listaUtenti.Add(adapter.GetUserFromCF(item.CodiceFiscale));
              }
            }// Fine foreach item
          }// Fine using adapter
        } // FIne else
        // Binding happens only on success; on any error, the error is logged and reported and the
        // combo keeps no data source.
        cbMediciAssociati.DataSource = listaUtenti;
      } catch (Exception e) {
        logger.Error(e);
        System.Windows.Forms.MessageBox.Show("Errori accedendo ai dati. Effettuare una segnalazione.");
      }
    }
    
    private void rbDaDB_CheckedChanged(object sender, EventArgs e) {
      CleanStatoAutorizzazioriPage();
      // Clears the previous result and switches input to the combo, disabling the typed code.
      cbMediciAssociati.Enabled = true;
      tbCodiceFiscale.Enabled = false;
    }

    private void rbInserisciCF_CheckedChanged(object sender, EventArgs e) {
      CleanStatoAutorizzazioriPage();
      // Clears the previous result and switches input to the typed fiscal code, disabling the
      // combo.
      cbMediciAssociati.Enabled = false;
      tbCodiceFiscale.Enabled = true;
    }

    private void btnVerifica_Click(object sender, EventArgs e) {
      try {
        // Validation follows whichever source is checked: an empty typed code or no combo
        // selection stops the check before the service is called.
        if (rbInserisciCF.Checked && string.IsNullOrEmpty(tbCodiceFiscale.Text)) {
          MessageBox.Show("Inserire il codice fiscale del medico da verificare!", Utility.alert_header, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          tbCodiceFiscale.Focus();
          return;
        }
        if (rbDaDB.Checked && cbMediciAssociati.SelectedItem == null) {
          MessageBox.Show("Selezionare un medico da lista!", Utility.alert_header, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          return;
        }
        Cursor.Current = Cursors.WaitCursor;
        CleanStatoAutorizzazioriPage();

        string cfMedicoDaVerificare = string.Empty;
        string cfCittadino = string.Empty;
        string aslCittadino = string.Empty;
        // A titolare checks the chosen or typed doctor, passing their own fiscal code and ASL as
        // the citizen. An associated doctor checks themselves, with the selected titolare as the
        // citizen.
        if (user.Tipo == TipoUtente.MedicoAssistenza) {
          if (rbInserisciCF.Checked)
            cfMedicoDaVerificare = tbCodiceFiscale.Text;
          else if (rbDaDB.Checked)
            cfMedicoDaVerificare = ((User)cbMediciAssociati.SelectedItem).CodiceFiscale;

          cfCittadino = user.CodiceFiscale;
          aslCittadino = user.CodiceAsl;
        } else {
          cfMedicoDaVerificare = user.CodiceFiscale;

          cfCittadino = ((User)cbMediciAssociati.SelectedItem).CodiceFiscale;
          aslCittadino = ((User)cbMediciAssociati.SelectedItem).CodiceAsl;
        }

        VerificaPosizioneMedicoSostitutoRicevuta risp = objMain.PelleRaServices.callServiceAutorizzazioni(
           cfMedicoDaVerificare, cfCittadino, aslCittadino, proxy);
        // Stored before any output, so the save button later writes this verdict.
        isAbilitatoPuntuale = risp.isAbilitato;
        // A reply with a message is shown as a verdict line plus the message, then compared with
        // the stored option. Only this path can offer saving; otherwise communications and errors
        // are listed.
        if (!string.IsNullOrEmpty(risp.message)) {

          tbInformazioni.Text = risp.isAbilitato ? "Medico Sostituto Verificato" : "Medico NON Verificato";
          tbInformazioni.Text += Environment.NewLine;
          tbInformazioni.Text += risp.message;

          SalvaPerPaziente(cfMedicoDaVerificare, risp.isAbilitato);
        } else {
          if (risp.ElencoComunicazioni != null && risp.ElencoComunicazioni.Length > 0) {
            // The box was cleared by CleanStatoAutorizzazioriPage above, so each section starts
            // with a blank line in an otherwise empty box.
            tbInformazioni.Text += Environment.NewLine;
            tbInformazioni.Text += "Comunicazioni:";
            tbInformazioni.Text += Environment.NewLine;
            foreach (comunicazioneType c in risp.ElencoComunicazioni) {
              tbInformazioni.Text += c.codice + " : " + c.messaggio;
              tbInformazioni.Text += Environment.NewLine;
            }
          }

          if (risp.ElencoErrori != null && risp.ElencoErrori.Length > 0) {
            // A reply whose only error has code Utility.R6_CC adds nothing to the box.
            if (risp.ElencoErrori.Length == 1 && risp.ElencoErrori[0].codEsito == Utility.R6_CC) {
            } else {
              tbInformazioni.Text += Environment.NewLine;
              tbInformazioni.Text += "Errori:";
              tbInformazioni.Text += Environment.NewLine;
              foreach (erroreRicettaType errore in risp.ElencoErrori) {
                tbInformazioni.Text += errore.tipoErrore + " - " + errore.codEsito + " : " + errore.esito;
                tbInformazioni.Text += Environment.NewLine;
                // This applies only to an associated doctor who gets a Utility.TS_CC error. The
                // warning appears only if the user's own "AutorizzaRicetteNorlebex" option holds
                // exactly one row with value "S". Zero rows, several rows or an empty value show
                // nothing.
                if (user.Tipo == TipoUtente.MedicoAssociato && errore.codEsito == Utility.TS_CC) {
                  using (var db = new MilleDbStorage(DbParams)) {
                    var opzioneAutorizzazioneNorleBexCittadino = db.GetGenericUserOpzioni(user.IdMw.IdStr, "AutorizzaRicetteNorlebex");
                    if (opzioneAutorizzazioneNorleBexCittadino.Count == 1 && !string.IsNullOrEmpty(opzioneAutorizzazioneNorleBexCittadino[0].valore)) {
                      if (opzioneAutorizzazioneNorleBexCittadino[0].valore == "S") {
                        tbErrore.Text = "Paziente NON ASSISTIBILE!" + Environment.NewLine + "Operazione impossibile.";
                        tbErrore.Visible = true;
                      }
                    }
                  }
                }

              } // Fine foreach ElencoErrori
            }// fine else
          } // Fine If ( count > 0 )
        } // FIne else
      } catch (Exception ex) {
        // Any exception, including one from the service call, is shown here; the box keeps
        // whatever text was already appended.
        System.Windows.Forms.MessageBox.Show("Errore " + ex.Message, Utility.alert_header, MessageBoxButtons.OK, MessageBoxIcon.Error);
      } finally {
        Cursor.Current = Cursors.Default;
      }
    }

    /// <summary>
    /// This compares the live verdict with the verified doctor's stored "AutorizzaRicetteNorlebex"
    /// option. A missing option, duplicate rows or an empty value count as not authorised. So a
    /// negative verdict with no stored option is reported as identical and not offered for saving.
    /// </summary>
    private void SalvaPerPaziente(string codiceMedicoVerificato, bool isAbilitatoVerificato) {
      // Controllo se espressa già la preferenza
      using (var adapter = new UserAdapter(DbParams)) {
        // The doctor is looked up by fiscal code; for a user who is not a titolare, this is the
        // user themselves.
        IUser medicoVerificato = adapter.GetUserFromCF(codiceMedicoVerificato);
        if (medicoVerificato == null) {
          tbErrore.Text = "Utente inesistente nel data base di MW" + Environment.NewLine + "Verifica " + (isAbilitatoVerificato ? "Positiva" : "Negativa") + " non salvata.";
        } else {
          bool isMWMedicoVerificatoAbilitato = false;
          using (var dbComm = new MilleDbStorage(DbParams)) {
            List<user_opzioni> m = dbComm.GetGenericUserOpzioni(medicoVerificato.IdMw.IdStr, "AutorizzaRicetteNorlebex");
            if (m.Count == 1 && !string.IsNullOrEmpty(m[0].valore)) {
              isMWMedicoVerificatoAbilitato = (m[0].valore == "S");
            }
          }
          // Example: verdict true with stored "S" counts as identical and nothing is offered;
          // verdict true with stored "N" differs.
          if (isAbilitatoVerificato == isMWMedicoVerificatoAbilitato) {
            tbErrore.Text = "Verifica precedente identica: " + (isAbilitatoVerificato ? "Positiva" : "Negativa") + " non salvata.";
          } else {
            // Only a titolare is offered saving, and only then is idMwMedicoSelezionato set to the
            // looked-up doctor's id.
            if (user.Tipo == TipoUtente.MedicoAssistenza) {
              tbErrore.Text = "Verifica eseguita: " + Environment.NewLine + "Abilitazione per la singola ricetta: " + (isAbilitatoVerificato ? "Positiva" : "Negativa") + Environment.NewLine + "Verifica precedente non abilitata";
              idMwMedicoSelezionato = medicoVerificato.IdMw.IdStr;
              btnSalvaPerPaziente.Visible = true;
            } else {
              tbErrore.Text = "Paziente NON ASSISTIBILE!" + Environment.NewLine + "Abilitazione per la ricetta corrente: " + (isAbilitatoVerificato ? "Positiva" : "Negativa") + " non salvata.";
            }
          }
        }
      }// FIne using adapter
      // Every branch above sets tbErrore's text, so the label is always shown.
      tbErrore.Visible = true;
    }

    /// <summary>
    /// This writes isAbilitatoPuntuale as "S" or "N" under "AutorizzaRicetteNorlebex" for the doctor
    /// last verified. It relies on CleanStatoAutorizzazioriPage having reset idMwMedicoSelezionato
    /// whenever the selection changed, so a stale result is never saved for another doctor.
    /// </summary>
    private void btnSalvaPerCittadino_Click(object sender, EventArgs e) {
      try {
        Cursor.Current = Cursors.WaitCursor;
        // Empty after any selection change, or when no differing verification has happened yet.
        if (string.IsNullOrEmpty(idMwMedicoSelezionato)) {
          MessageBox.Show("Non risulta nessun medico sostituto selezionato!" + Environment.NewLine + "Impossibile salvare");
          return;
        }
        List<KeyValuePair<string, string>> valori = new List<KeyValuePair<string, string>>();
        // The list holds a single entry, so only this option is written.
        KeyValuePair<string, string> m = new KeyValuePair<string, string>("AutorizzaRicetteNorlebex", isAbilitatoPuntuale ? "S" : "N");
        valori.Add(m);
        MilleDbStorage dbMille = new MilleDbStorage(DbParams);
        dbMille.SetUserOpzioni(idMwMedicoSelezionato, valori);
        MessageBox.Show("Richiesta salvata! La procedura andrà a buon fine entro 24 h da ora.", Utility.alert_header, MessageBoxButtons.OK, MessageBoxIcon.Information);
      } catch (Exception ex) {
        MessageBox.Show("Errore nel salvataggio:" + Environment.NewLine + ex.Message, Utility.alert_header, MessageBoxButtons.OK, MessageBoxIcon.Error);
      } finally {
        Cursor.Current = Cursors.Default;
      }
    }

    private void cbMediciAssociati_SelectedValueChanged(object sender, EventArgs e) {
      // Each change of the selected doctor discards the shown result and the pending save.
      CleanStatoAutorizzazioriPage();
    }
  
    #region metodi di supporto
    /// <summary>
    /// Called by both radio handlers, by the combo handler and at the start of each verification.
    /// </summary>
    private void CleanStatoAutorizzazioriPage() {
      tbInformazioni.Text = string.Empty;
      tbErrore.Visible = false;
      btnSalvaPerPaziente.Visible = false;
      idMwMedicoSelezionato = string.Empty;
    }
    #endregion
  }
}
