using Eu.Teltaza.MilleCommons.Beans;
using System;

namespace Beans
{
    /// <summary>
    /// Classe che rappresenta le credenziali SOIN
    /// </summary>
    public class Credenziali : ICredentials
    {
        /// <summary>
        /// Definisce l'ID delle Credenziali SOIN a livello di DB.
        /// </summary>
        public string IdCredenziali { get; set; }

        /// <summary>
        /// Il codice fiscale del deputato a firmare quanto Inviato da questa Utenza
        /// </summary>
        public string CodiceFiscaleIntestatario { get; set; }

        /// <summary>
        /// Username dell utenza
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Password per l'utenza indicata
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Pincode per l'utenza indicata
        /// </summary>
        public string Pincode { get; set; }

        /// <summary>
        /// Data dell ultimo rinnovo della password sota forma di stringa
        /// </summary>
        public string DataRinnovo { get; set; }

        /// <summary>
        /// Giorni alla scadenza - 999 se sconosciuta! tipo=-1 -> error on server.
        /// </summary>
        public string GiorniAllaScadenza { get; set; }

        /// <summary>
        /// Server del proxy se presente
        /// </summary>
        public string ProxyServer { get; set; }

        /// <summary>
        /// Username del proxy se necessario
        /// </summary>
        public string ProxyUsername { get; set; }

        /// <summary>
        /// Password del proxy se necessaria
        /// </summary>
        public string ProxyPassword { get; set; }

        /// <summary>
        /// Se c'e' il proxy e' abilitato?
        /// </summary>
        public bool ProxyEnabled { get; set; }

        /// <summary>
        /// Memorizza il numero di iscrizione all'ordine dei medici per la ricetta.
        /// </summary>
        public string NumeroIscrizioneOrdine { get; set; }

        /// <summary>
        /// Memorizza l'ultimo luogo di firma della ricetta per il medico.
        /// </summary>
        public string UltimoLuogoFirma { get; set; }

        /// <summary>
        /// Memorizza la provincia di iscrizione all'ordine dei medici per la ricetta.
        /// </summary>
        public string ProvinciaIscrizioneAlbo { get; set; }

        /// <summary>
        /// Memorizza il codice della specializzazione del medico (01 = Medicina delle CGpS 02-> Pediatria 03 -> Medici specialisti).
        /// </summary>
        public string CodiceSpecializzazione { get; set; }

        /// <summary>
        /// Utilizzo della smartcard?
        /// </summary>
        public bool UseSmartCard { get; set; }

        /// <summary>
        /// Richiamare l'applicativo mail/SMS dopo la chiusura della finestra di effettiva stampa della ricetta
        /// </summary>
        public bool AskMailSmsInfo { get; set; }

        /// <summary>
        /// Numero massimo di giorni per la gestione delle prognosi.
        /// </summary>
        public int MaxDayPrognosi { get; set; }

        /// <summary>
        /// Richiesta del collaboratore di re invio prescrizioni (se TRUE) disabilita scelta nodo firma.
        /// </summary>
        public bool CollabSendPrescr { get; set; }

        /// <summary>
        /// Richiesta riproposizione collaboratore INPS (TRUE = riproponi ECG) NO (se FALSE) non riproporre ECG.
        /// </summary>
        public bool RiproponiInps { get; set; }

        /// <summary>
        /// Richiesta di stampare la Fascia C Rossa in pre-post ricetta.
        /// </summary>
        public bool StampaFasciaCRossa { get; set; }

        /// <summary>
        /// Richiesta di stampare il Barcode sotto forma di Timbro su prescrizioni (ALL-A) e pre-post-ricetta con PIN.
        /// </summary>
        public bool StampaBarcode { get; set; }

        /// <summary>
        /// La procedura di firma ricetta o prescrizioni può comunicarsi all'MELSARIX quella che è la data di scadenza per la firma (data di scadenza password o data di scadenza sessione, se la data di scadenza password è piu avanti di >= 10 giorni rinf. la data di scadenza sessione). In questo caso l'utente ha la possibilità di rinnovare la scadenza della password. L'MELSARIX restituisce informazioni sullo stato di scadenza delle credenziali. Disabilitando questa opzione la data di scadenza corrisponderà sempre e solo a quella della password/pin.
        /// </summary>
        public bool DisabilitaInvioMelsarix { get; set; }

        /// <summary>
        ///  Indica la data dell'ultimo rinnovo password
        /// </summary>
        public DateTime? DataUltimoRinnovoPassword { get; set; }

        /// <summary>
        ///  Indica la data dell'ultimo rinnovo pin
        /// </summary>
        public DateTime? DataUltimoRinnovoPincode { get; set; }

    }

    /// <summary>
    /// Classe per utilizzare extention method su oggetto Credenziali
    /// </summary>
    public static class CredenzialiExtensionMethods
    {
        /// <summary>
        /// Metodo per creare un oggetto di tipo Credentials a partire da un oggetto di tipo Credenziali
        /// </summary>
        /// <param name="credenziali">Reference a se stesso</param>
        /// <param name="idCredenziali">Id Credenziali utente. Se viene passato null o empty utilizzo quello che si trova all'interno di Credenziali</param>
        /// <param name="codiceFiscaleIntestatario">Codice fiscale utente. Se viene passato null o empty utilizzo quello che si trova all'interno di Credenziali</param>
        /// <returns></returns>
        public static Credentials GetCredenzialiDemat(this Credenziali credenziali, string idCredenziali, string codiceFiscaleIntestatario)
        {
            // A null or empty idCredenziali or codiceFiscaleIntestatario falls back to the value
            // stored in credenziali. The other fields are copied as they are, and the renewal and
            // printing options are not carried over.
            return new Credentials { Username = credenziali.Username, Password = credenziali.Password, Pincode = credenziali.Pincode, ProxyServer = credenziali.ProxyServer, ProxyUsername = credenziali.ProxyUsername, ProxyPassword = credenziali.ProxyPassword, ProxyEnabled = credenziali.ProxyEnabled, IdCredenziali = (!string.IsNullOrEmpty(idCredenziali)) ? idCredenziali : credenziali.IdCredenziali, CodiceFiscaleIntestatario = (!string.IsNullOrEmpty(codiceFiscaleIntestatario)) ? codiceFiscaleIntestatario : credenziali.CodiceFiscaleIntestatario };
        }
    }
}
