/*
 * Declares string-only data holders for document metadata and for per-item submission results with
 * their error lists, plus a COM dual interface that lists the service operations. The record class
 * holds a list of Errore objects, while Prescription stands alone and shares no state with the
 * other types. The interface only fixes signatures: most operations take and return strings, and
 * two of them accept an optional trailing argument that defaults to null.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;


namespace Elvetia.Lanvedor.Services
{
    /// <summary>
    /// Every member is an auto-property of type string that starts as null; nothing here parses or
    /// validates, so values such as DataCreazione keep whatever text form the caller stores.
    /// </summary>
    public class Prescription
    {
        public string EntryUUID { get; set; }
        public string PrescriptionId { get; set; }
        public string RepositoryId { get; set; }
        public string DataCreazione { get; set; }
        public string TipoDocumento { get; set; }

        public string CodificaMedir { get; set; }
        public string ClassCode { get; set; }
        public string StatoDocumento { get; set; }
        public string VisibilitaDocumento { get; set; }
        public string VersionInfo { get; set; }
        public string NreEliminato { get; set; }
        public string MimeType { get; set; }

        public string PracticeSettingCode { get; set; }
        public string AuthorFiscalCode { get; set; }



    }

    /// <summary>
    /// Each property reads and writes its private backing field directly, with no checks or
    /// conversion.
    /// </summary>
    public class ElencoEsitoRicetteRecord
    {
        private string codRicettaField;

        private string dataAccoglienzaField;

        private string protocolloSacField;

        /// <summary>
        /// Stays null until a list is assigned, because no empty list is created, so readers must
        /// test for null before iterating.
        /// </summary>
        private System.Collections.Generic.List<Errore> erroriField;


        public string codRicetta
        {
            get
            {
                return this.codRicettaField;
            }
            set
            {
                this.codRicettaField = value;
            }
        }


        public string dataAccoglienza
        {
            get
            {
                return this.dataAccoglienzaField;
            }
            set
            {
                this.dataAccoglienzaField = value;
            }
        }


        public string protocolloSac
        {
            get
            {
                return this.protocolloSacField;
            }
            set
            {
                this.protocolloSacField = value;
            }
        }


        public System.Collections.Generic.List<Errore> errori
        {
            get
            {
                return this.erroriField;
            }
            set
            {
                this.erroriField = value;
            }
        }
    }

    /// <summary>
    /// Holds one code and description pair; both stay null until set.
    /// </summary>
    public class Errore
    {
        private string codiceField;

        private string descrizioneField;


        public string codice
        {
            get
            {
                return this.codiceField;
            }
            set
            {
                this.codiceField = value;
            }
        }


        public string descrizione
        {
            get
            {
                return this.descrizioneField;
            }
            set
            {
                this.descrizioneField = value;
            }
        }
    }

    /// <summary>
    /// The dual interface type lets COM clients bind either early through the vtable or late
    /// through IDispatch, so changing member order or signatures changes the contract seen by
    /// existing clients.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface ILanvedorServices
    {
        void Start();

        void Stop();

        /// <summary>
        /// codiceASL defaults to null, so callers may pass only the first argument.
        /// </summary>
        string Login( string codiceFiscaleMedico, string codiceASL = null);

        string identifyPatient(string codiceFiscale);

        string RegistraDocumento(string documento);

        string GetCodiceRegionale(string codiceFiscale);

        /// <summary>
        /// SerialNumberCertFirma defaults to null when the caller omits it.
        /// </summary>
        string Firma(string documento, string SerialNumberCertFirma = null);        

        string GetIUD(string codiceRegionaleMedico);

        /// <summary>
        /// The dates arrive as plain strings, and the interface itself enforces no format or order
        /// on them.
        /// </summary>
        string RecuperaDocumentiDaIndice(string codiceFiscalePaziente, string codiceFiscaleMedico, string dataDa, string dataA, string highDocumentTypeFilter, string middleDocumentTypeFilter, bool VerificaPresenzaPaziente);

        string RecuperaDocumentoPerIUD(string idDocumento);

        string RecuperaDocumentoDaRepository(string codiceFiscalePaziente, string codiceFiscaleMedico, string idDocumento, string repositoryId, string codificaMedir, string typeCode, bool VerificaPresenzaPaziente);

        string RecuperaNotifiche(string codiceFiscalePaziente, string codiceFiscaleMedico);

        string RegistraAssunzioneResponsabilita(string documento);

        string EsitoAnaliticoInvii(string codiceFiscaleMedico, string data);

        /// <summary>
        /// This is the only member that returns bool; Start and Stop return nothing, and every
        /// other member returns a string.
        /// </summary>
        bool VerificaSmartCard();

        string GetStatoFSE(string codiceFiscalePaziente,  string codiceFiscaleMedico);
    }



}
