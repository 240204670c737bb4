using System;

namespace FSEINI.Access.Models
{
    /// <summary>
    /// Documento compatibile con formato di scambio CDA
    /// </summary>
    public class DocumentInfo
    {
        
        /// <summary>
        /// High Document Type possibili su riferimento <see cref="https://wiki.fascicolo-sanitario.simar.sanita.it/display/PUB/Metadati" /> 
        /// </summary>
        public string HighDocumentType { get; set; }

        /// <summary>
        /// Middle Document Type possibili su riferimento <see cref="https://wiki.fascicolo-sanitario.simar.sanita.it/display/PUB/Metadati" />
        /// </summary>
        public string MiddleDocumentType { get; set; }

        /// <summary>
        /// Low Document Type possibili su riferimento <see cref="https://wiki.fascicolo-sanitario.simar.sanita.it/display/PUB/Metadati" />
        /// </summary>
        public string LowDocumentType { get; set; }

        /// <summary>
        /// Document Producer Structure Type possibili su riferimento <see cref="https://wiki.fascicolo-sanitario.simar.sanita.it/display/PUB/Metadati" /> 
        /// </summary>
        public string DocumentProducerStructureType { get; set; }

        /// <summary>
        /// MIME Type, ad esempio 'application/pdf' oppure 'application/xml'
        /// </summary>
        public string MimeType { get; set; }

        /// <summary>
        /// Identificativo ASSIGNED_UNIQUE_ID in caso di modifica oppure NUOVO UUID v4 in caso di nuova pubblicazione
        /// </summary>
        public string UniqueDocumentIdentifier { get; set; }
        
        /// <summary>
        /// Identificativo documento; se NULL vale come UniqueDocumentIdentifier
        /// </summary>
        public string DocumentIdentifier { get; set; }

        /// <summary>
        /// Identificativo del repository; solo in caso di abilitazione a garante
        /// </summary>
        public string RepositoryIdentifier { get; set; }

        /// <summary>
        /// Identificativo dell'organizzazione; solo in caso di abilitazione a garante
        /// </summary>
        public string OrganizationIdentifier { get; set; }

        /// <summary>
        /// Data/ora dell'erogazione del servizzio da parte del produttore del referto
        /// </summary>
        public DateTime ServiceStartingDate { get; set; }

        /// <summary>
        /// Data/ora di rilascio del referto da parte del produttore
        /// </summary>
        public DateTime ValidationDate { get; set; }

        /// <summary>
        /// Informazioni dell'estensore (dottore/medico che genera)
        /// </summary>
        public Author Author { get; set; }

        /// <summary>
        /// Descrizione sintetica della modalità di erogazione del servizio
        /// <see cref="http://fse.salute.gov.it/Art9Or6/category/allegati/"/> SSOSAC_Volume1_v2.7.pdf - Sezione 2.3
        /// </summary>
        public string PracticeSetting { get; set; }

        /// <summary>
        /// Dimensioni del documento
        /// </summary>
        public string Size { get; set; }
    }
}
