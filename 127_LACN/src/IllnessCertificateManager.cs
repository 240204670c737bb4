/*
 * Wraps the calls to the sick-leave certificate service made through MedicalCertificate. Each
 * service method reads the credentials from Globals.Credentials and takes the service address from
 * a configuration option, or from a built-in default when the option is empty. Each also loads
 * SanitelCF.cer from the application's base folder. When the stored password equals "cns_mode",
 * the method first creates mmfPinSmartCard and then resolves a smart-card authentication
 * certificate through ImpostaCertificato, which unlocks its key via setPinForm; otherwise authCert
 * goes to the service as null. SaveCertificate then files the receipt that SendAndSave wrote into
 * the patient record through the host interface.
 */
using System;
using System.Collections.Generic;
using Elvetia.Millewin.Contract;
using Elvetia.Security.SmartcardLibrary;
using Elvetia.Security;
using Beans;
using IllnessCertificate;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using Elvetia.Log;
using System.Diagnostics;
using Utility;

namespace LACN 
{
  /// <summary>
  /// Sends, corrects and cancels sick-leave certificates and lists those already issued, using
  /// smart-card sign-in when the stored password is the "cns_mode" marker. The calls go to the service through
  /// IllnessCertificate.MedicalCertificate; the PIN in use goes in and out by ref (MilleACN keeps it between sends).
  /// </summary>
  public class MedicalCertificateManager : IDisposable
  {
    private IMillewin millewin;
    private MMF mmfPinSmartCard = null;
    /// <summary>
    /// Counts PIN attempts, starting at 1 so the first failure is reported as attempt 2 of 3; the
    /// count lives as long as this manager, across calls.
    /// </summary>
    private int tentativoPin = 1;

    /// <summary>
    /// Static, so every instance shares it; each service method clears it and sets it only in
    /// smart-card mode before passing it to the service call.
    /// </summary>
    private static System.Security.Cryptography.X509Certificates.X509Certificate2 authCert;

    public MedicalCertificateManager(IMillewin value)
    {
      this.millewin = value;
      // The field initializer has already set scm to null when this runs, so every new manager
      // fetches the SmartcardManager here.
      if (scm == null)
        scm = SmartcardManager.GetManager();
    }

    private SmartcardManager scm = null;

    /// <summary>
    /// Sends the certificate and writes the printout of its receipt to a temp file. Returns that file path; the
    /// caller (MilleACN's INPSMgr) files it in the patient record. Empty configured URLs fall back to the built-in
    /// service addresses.
    /// </summary>
    public string SendAndSave(string IdPaziente, IllnessCertificateData Data, TipoInvio TI, bool SoloCopiaLavoratore, ref string pin)
    {
      MedicalCertificate IM = new MedicalCertificate(Globals.User.CodiceRegione);

      string baseFO = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SOGEI"); //folderOriginale
      string PintarCF = Path.Combine(baseFO, "SanitelCF.cer");
      // StrToYesNo falls back to false, so debug is off unless the option reads as yes; when it is
      // on, the same base folder is also passed as the debug folder, otherwise an empty string is
      // passed.
      bool debug = GenericUtils.StrToYesNo(this.millewin.GetOpzione(TipoOpzione.Configurazione, "debug"), false); //sottochiave: debug
      string folderDebug = debug ? baseFO : ""; //rimane questa scelta

      Beans.Credenziali credenziali = Globals.Credentials.GetCredenziali();

      authCert = null;
      if (credenziali.Password == "cns_mode")
      {
        // The reader is checked before the card, so with no reader attached the user sees the
        // reader message rather than the card one.
        if (LettoreSmartCardAssente())
          throw new Exception("Lettore di Smart Card assente. Riconnetterlo e riavviare l'applicazione.");

        if (SmartCardAssente())
          throw new Exception("CNS assente o non inserita correttamente.");

        // Must be assigned before ImpostaCertificato, because its setPinForm reads the cached PIN
        // from this object; the name is keyed by the doctor's fiscal code.
        this.mmfPinSmartCard = new MMF(Globals.User.CodiceFiscale + ".pin", 10000);

        authCert = ImpostaCertificato(Globals.User.CodiceFiscale);
      }

      //Utilizzo il pin recuperato in fase di verifica testata (alla creazione ora personalizzato nel frmLogin)
      if (string.IsNullOrEmpty(pin)) pin = credenziali.Pincode;
      Data.Medico.PinCode = pin;

      //default indirizzi
      string urlTest = millewin.GetOpzione(TipoOpzione.Configurazione, "mw_acn\\SOGEI_urltest_certmalattia");
      // An empty option gives the built-in address; a non-empty one is trimmed of surrounding
      // spaces, as are the correction and cancellation addresses below.
      urlTest = urlTest == string.Empty ? "https://mirservice.sanita.finanze.it/TrasmissioneCertificatiWeb/services/InvioCertificato" : urlTest.Trim();

      string urlTestRettifica = millewin.GetOpzione(TipoOpzione.Configurazione, "mw_acn\\SOGEI_urltest_certmalattia_rettifica");
      urlTestRettifica = urlTestRettifica == string.Empty ? "https://mirservice.sanita.finanze.it/TrasmissioneCertificatiWeb/services/RettificaCertificato" : urlTestRettifica.Trim();

      string urlTestAnnullamento = millewin.GetOpzione(TipoOpzione.Configurazione, "mw_acn\\SOGEI_urltest_certmalattia_annulla");
      urlTestAnnullamento = urlTestAnnullamento == string.Empty ? "https://mirservice.sanita.finanze.it/TrasmissioneCertificatiWeb/services/AnnullamentoCertificato" : urlTestAnnullamento.Trim();
      string fileName = "";

      Elvetia.Log.Logger.Debug(this, urlTest);
      #region test chiamata con parametri impostati
      try
      {
        // The address follows TI: Rettifica and Annullamento use their own services, and every
        // other value goes to the send address.
        IM.SendMgr(
          Data, TI, SoloCopiaLavoratore,
          credenziali.Username, credenziali.Password, pin,
          credenziali.ProxyEnabled, credenziali.ProxyServer, credenziali.ProxyUsername, credenziali.ProxyPassword,
          TI == TipoInvio.Rettifica ? urlTestRettifica : TI == TipoInvio.Annullamento ? urlTestAnnullamento : urlTest,
          new X509Certificate2(PintarCF), debug, folderDebug, authCert);

        // The receipt goes to the user's temp folder and is named from Data.Receipt.IdCertificato
        // as it stands after SendMgr returns; certification and correction both produce
        // certificato<Id>.pdf, so a correction with the same id replaces the earlier file.
        string path = Path.GetTempPath();
        // A TipoInvio outside these three cases leaves fileName empty, and File.WriteAllBytes then
        // throws on the empty path.
        switch (TI)
        {
          case TipoInvio.Certificazione:
            fileName = Path.Combine(path, "certificato" + Data.Receipt.IdCertificato + ".pdf");
            break;
          case TipoInvio.Rettifica:
            fileName = Path.Combine(path, "certificato" + Data.Receipt.IdCertificato + ".pdf");
            break;
          case TipoInvio.Annullamento:
            fileName = Path.Combine(path, "ann_certificato" + Data.Receipt.IdCertificato + ".txt");
            break;
        }
        // The bytes come from GetCertificateToByte with the same send type and worker-copy flag
        // that were used for the send.
        File.WriteAllBytes(fileName, MedicalCertificate.GetCertificateToByte(Data, TI, SoloCopiaLavoratore));
      }
      catch (IllnessCertificateException ex)
      {
        // Only IllnessCertificateException is logged here before being rethrown; other exceptions
        // reach the caller without this log entry.
        Elvetia.Log.Logger.Error(this, ex.StackTrace);
        throw ex;
      }
      #endregion

      return fileName;
    }

    /// <summary>
    /// Files the receipt file as a certificate with attachment in the record of patient IdPaziente,
    /// keyed by a handler string built from the receipt id and the send type.
    /// </summary>
    public void SaveCertificate(string filename, IllnessCertificateData Data, string IdPaziente, TipoInvio TI)
    {
      string gestoreCertificato = string.Empty;
      switch (TI)
      {
        case TipoInvio.Certificazione:
          gestoreCertificato = "INPS_" + Data.Receipt.IdCertificato;			
          break;
        case TipoInvio.Rettifica:
          gestoreCertificato = "INPS_" + Data.Receipt.IdCertificato + "_RETTIF";
          break;
        case TipoInvio.Annullamento:
          gestoreCertificato = "INPS_" + Data.Receipt.IdCertificato + "_ANNULL";            
          break;
      }

      // The handler key is capped at 24 characters: with an 18-character id, INPS_<id>_RETTIF is
      // 30 characters long and is cut to INPS_<id>_, which drops the suffix.
      if (gestoreCertificato.Length > 24)
      {
        gestoreCertificato = gestoreCertificato.Substring(0, 24);
      }

      // A cancellation is identified by IdAnnullamento and dated today; the other types use
      // IdCertificato and the certificate's issue date.
      string IdentificativoAttestato = TI == TipoInvio.Annullamento
        ? Data.Receipt.IdAnnullamento
        : Data.Receipt.IdCertificato;

      string Descrizione = "Certificato Malattia INPS " + IdentificativoAttestato;
      string Allegato = filename;
      DateTime DataRilascio = TI == TipoInvio.Annullamento ? DateTime.Today : Data.DataRilascio;
      if (TI != TipoInvio.Annullamento)
      {
        // For a continuing certificate the period counts from the issue date instead of
        // DataInizio.
        DateTime DataInizio = Data.TipoCertificato == TipoCertificato.Continuativo ? Data.DataRilascio : Data.DataInizio;
        TimeSpan Diff = Data.DataFine - DataInizio;
        // Days are counted inclusively: a start on the 3rd and an end on the 7th give a difference
        // of 4, plus 1, so 5; Convert.ToInt32 rounds any fractional difference to the nearest
        // whole number, with halves going to even.
        int giorniIndeterminato = Convert.ToInt32(Diff.TotalDays) + 1;

        millewin.InserisciCertificatoConAllegato(
          IdPaziente, gestoreCertificato, IdentificativoAttestato,
          Descrizione, Allegato, DataRilascio, DataInizio, giorniIndeterminato, Data.CodiceDiagnosi);

      }
      else
      {
        // Cancellations carry no start date, day count or diagnosis.
        millewin.InserisciCertificatoConAllegato(
          IdPaziente, gestoreCertificato, IdentificativoAttestato,
          Descrizione, Allegato, DataRilascio, null, null, null);
      }
    }

    /// <summary>
    /// Asks the list service for the certificates of the worker with fiscal code codiceFiscale
    /// between dataDa and dataA; the doctor is built from Globals.User, and a configured address is
    /// used as given, without trimming.
    /// </summary>
    public List<IllnessCertificateData> GetCertificateList(string codiceFiscale, DateTime dataDa, DateTime dataA, ref string pin)
    {
      MedicalCertificate IM = new MedicalCertificate(Globals.User.CodiceRegione);

      string baseFO = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SOGEI");
      string PintarCF = Path.Combine(baseFO, "SanitelCF.cer");
      bool debug = GenericUtils.StrToYesNo(this.millewin.GetOpzione(TipoOpzione.Configurazione, "debug"), false);
      string folderDebug = debug ? baseFO : "";
      Beans.Credenziali credenziali = Globals.Credentials.GetCredenziali();
      string urlTest = this.millewin.GetOpzione(TipoOpzione.Configurazione, "mw_acn\\SOGEI_urltest_certmalattia_lista");
      urlTest = urlTest == string.Empty ? "https://mirservice.sanita.finanze.it/TrasmissioneCertificatiWeb/services/ListaCertificati" : urlTest;
      Medico medico = new Medico();
      // As in SendAndSave, an empty PIN is replaced by the stored one and handed back through ref.
      if (string.IsNullOrEmpty(pin)) pin = credenziali.Pincode;
      medico.PinCode = pin; //utilizzo quello impostato nella frmlogin
      medico.CodiceRegione = Globals.User.CodiceRegione;
      medico.CodiceAsl = Globals.User.CodiceAsl;
      medico.CodiceFiscale = Globals.User.CodiceFiscale;

      authCert = null;
      if (credenziali.Password == "cns_mode")
      {
        if (LettoreSmartCardAssente())
          throw new Exception("Lettore di Smart Card assente. Riconnetterlo e riavviare l'applicazione.");

        if (SmartCardAssente())
          throw new Exception("CNS assente o non inserita correttamente.");
        
        this.mmfPinSmartCard = new MMF(medico.CodiceFiscale + ".pin", 10000);

        authCert = ImpostaCertificato(medico.CodiceFiscale);
      }

      List<IllnessCertificateData> res = IM.ListaCertificatiMalattia(
        new X509Certificate2(PintarCF), debug, folderDebug, urlTest,
        credenziali.Username, credenziali.Password,
        credenziali.ProxyEnabled, credenziali.ProxyServer, credenziali.ProxyUsername, credenziali.ProxyPassword,
        medico, codiceFiscale, dataDa, dataA, authCert);

      return res;
    }

    /// <summary>
    /// Fetches one certificate of the worker by its protocol (the service's reprint), with the list's settings
    /// and PIN; the address is the "_ristampa" option, falling back to the service's RistampaCertificato.
    /// </summary>
    public IllnessCertificateData GetCertificato(string codiceFiscale, string protocollo, ref string pin)
    {
      Beans.Credenziali credenziali = Globals.Credentials.GetCredenziali();
      string url = this.millewin.GetOpzione(TipoOpzione.Configurazione, "mw_acn\\SOGEI_urltest_certmalattia_ristampa");
      url = url == string.Empty ? "https://mirservice.sanita.finanze.it/TrasmissioneCertificatiWeb/services/RistampaCertificato" : url;
      if (string.IsNullOrEmpty(pin)) pin = credenziali.Pincode;
      Medico medico = new Medico { PinCode = pin, CodiceRegione = Globals.User.CodiceRegione, CodiceAsl = Globals.User.CodiceAsl, CodiceFiscale = Globals.User.CodiceFiscale };
      authCert = null;
      if (credenziali.Password == "cns_mode")
      {
        this.mmfPinSmartCard = new MMF(medico.CodiceFiscale + ".pin", 10000);
        authCert = ImpostaCertificato(medico.CodiceFiscale);
      }
      return new MedicalCertificate(medico.CodiceRegione).RistampaCertificatoMalattia(
        new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SOGEI", "SanitelCF.cer")), url,
        credenziali.Username, credenziali.Password,
        credenziali.ProxyEnabled, credenziali.ProxyServer, credenziali.ProxyUsername, credenziali.ProxyPassword,
        medico, codiceFiscale, protocollo, authCert);
    }

    /// <summary>
    /// Returns true when the SmartcardManager reports no card inserted in any reader.
    /// </summary>
    public bool SmartCardAssente()
    {
      return (!scm.isAnySmartCardInserted());
    }

    public bool LettoreSmartCardAssente()
    {
      // Returns true only when the reader list is empty.
      if (scm.ListReaders().Count == 0)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Finds the authentication certificate by a serial number cached in a per-doctor file, then
    /// unlocks its private key. The path is relative, so it resolves against the process's current
    /// directory, not the base directory used for SanitelCF.cer.
    /// </summary>
    private X509Certificate2 ImpostaCertificato(string codiceFiscaleOperatore)
    {
      X509Certificate2 CertificatoDiAutenticazione;
      string myCertSerialNumber = string.Empty;
      FileInfo fileInfo = new FileInfo(@"SOGEI\CNS_CERT\" + codiceFiscaleOperatore + "_aut.tmp");
      // On first use the user picks a certificate in a dialog and only its serial number is
      // stored; later calls skip the dialog and reuse that serial.
      if (!fileInfo.Exists)
      {
        X509Certificate2 myCert = CertificateManager.GetCertificateWithGui(null);
        Directory.CreateDirectory(@"SOGEI\CNS_CERT\");
        File.WriteAllText(@"SOGEI\CNS_CERT\" + codiceFiscaleOperatore + "_aut.tmp", myCert.SerialNumber);
      }

      // A read failure is swallowed, and the lookup below runs with the serial still empty.
      try
      {
        myCertSerialNumber = File.ReadAllText(@"SOGEI\CNS_CERT\" + codiceFiscaleOperatore + "_aut.tmp");
      }
      catch (Exception) { }

      CertificatoDiAutenticazione = CertificateManager.GetCertificateWithSerialNumber(myCertSerialNumber);

      this.setPinForm(CertificatoDiAutenticazione, codiceFiscaleOperatore);

      return CertificatoDiAutenticazione;
    }

    /// <summary>
    /// Unlocks the certificate's private key with a PIN from the memory-mapped cache, or with one
    /// asked for in frmPIN when the cache is empty; a PIN that works is written back to the cache
    /// for later calls.
    /// </summary>
    private void setPinForm(X509Certificate2 CertificatoDiAutenticazione, string codiceFiscaleOperatore)
    {
      string Pin = mmfPinSmartCard.LeggiFileMappatoInMemoria();

      //se il pin del lettore è "ULTIMO_TENTATIVO" vuol dire che si è già tentato di impostarlo ma è stato raggiunto il numero massimo di tentativi, quindi non si deve ripetere il procedimento ma si deve passare al frmCreazionegenerazione
      if (Pin == "ULTIMO_TENTATIVO") { return; }

      //se il pin viene passato come stringa vuota si imposta quella presa dal file
      //il FIleMapped è volatile quindi viene perso quando viene spento il pc che ha aperto la comunicazione
      //se non esiste il File Mapped viene chiesto il Pin all'utente
      if (string.IsNullOrEmpty(Pin))
      {
        frmPIN frmPin = new frmPIN();
        if (frmPin.ShowDialog() == DialogResult.OK)
        {
          Pin = frmPin.PIN;
        }
      }

      // A cancelled dialog leaves Pin empty, so no PIN is set on the key and the method returns.
      if (!string.IsNullOrEmpty(Pin))
      {
        try
        {
          CertificatoDiAutenticazione.SetPinForPrivateKey(Pin);
          mmfPinSmartCard.CreaFileMappatoInMemoria(Pin);
        }
        catch (Exception ex)
        {
          // Only an exception whose message mentions PIN counts as a wrong entry. The first wrong
          // PIN raises tentativoPin to 2 and retries by recursion. The second raises it to 3,
          // deletes the cached serial file so the next call asks for the certificate again, and
          // stores the ULTIMO_TENTATIVO marker, which makes later calls return at once.
          if (ex.Message.Contains("PIN"))
          {
            tentativoPin = tentativoPin + 1;
            MessageBox.Show("PIN errato. Tentativo " + tentativoPin + "  di 3.", "PIN ERRATO");
            if (tentativoPin < 3)
            {
              setPinForm(CertificatoDiAutenticazione, codiceFiscaleOperatore);
            }
            else
            {
              File.Delete(@"SOGEI\CNS_CERT\" + codiceFiscaleOperatore + "_aut.tmp");   
              MessageBox.Show("PIN errato. L'ultimo tentativo verrà gestito direttamente dal software della SmartCard.");
              mmfPinSmartCard.CreaFileMappatoInMemoria("ULTIMO_TENTATIVO");
            }
          }
        }
      }
    }


    #region IDisposable Membri di

    /// <summary>
    /// Has an empty body, so disposing releases nothing.
    /// </summary>
    public void Dispose()
    {

    }

    #endregion
  }
}
