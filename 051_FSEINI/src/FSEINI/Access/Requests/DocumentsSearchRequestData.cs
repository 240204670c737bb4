using System;

namespace FSEINI.Access.Requests
{
    /// <summary>
    /// Mille Access 1.0.4 - Contiene dati di richiesta per il servizio di ricerca di un documento
    /// </summary>
    public class DocumentsSearchRequestData : BaseRequestData
    {
        /// <summary>
        /// [Obbligatorio] Codice fiscale del paziente
        /// </summary>
        public string PatientFiscalCode { get; set; }

        /// <summary>
        /// [Facoltativo] Filtro dei documenti restituiti in base al tipo di informazione clinica considerata rilevante per quel raggruppamento
        /// <see href="http://fse.salute.gov.it/Art9Or6/index.php/category/allegati/"> SSOSAC_Volume0_v2.9.pdf - Tabella 2 Cluster Documentali</see>
        /// </summary>
        public string DocumentTypeFilter { get; set; }

        /// <summary>
        /// [Facoltativo] Filtro dei documenti restituiti in base alla data inizio validità
        /// </summary>
        public DateTime? StartTime { get; set; }

        /// <summary>
        /// [Facoltativo] Filtro dei documenti restituiti in base alla data fine validità
        /// </summary>
        public DateTime? FinishTime { get; set; }

        /// <summary>
        /// [Facoltativo] Filtro i documenti restituiti in base alla data di presa in carico del servizio / Filtro sulla data di validità del documento in pubblicazione
        /// </summary>
        public string DocumentType { get; set; }
    }
}
