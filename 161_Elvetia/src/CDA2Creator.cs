/*
 * Routes a document request to the builder class for the requested DocumentType and returns the
 * ClinicalDocument it builds. Every builder receives the raw source XML string, and the
 * non-prescription builders also receive the confidentiality code. When no branch assigns a
 * document, the method returns null.
 */
using System;
using HL7SDK.Cda;

namespace Elvetia
{
    public class CDA2Creator
    {
        public enum DocumentType
        {
            Prescrizione,
            PatientSummary,
            RegistrazioneConsensi,
            RestrizioneConsenso,
            AnnullamentoPrescrizione
        }

        /// <summary>
        /// The chosen value is passed unchanged to the consent, restriction and cancellation
        /// builders; prescriptions ignore it.
        /// </summary>
        public enum enConfidentialityCode
        {
            Normal,
            Restricted,
            VeryRestricted
        }

        /// <summary>
        /// Creazione di un documento CDA2 per ricetta elettronica
        /// </summary>
        /// <param name="documentType">tipo di documento da creare</param>
        /// <param name="xmlMillewin">xml prodotto dai componenti W5</param>
        public ClinicalDocument CreateCda2(DocumentType documentType, String xmlMillewin, string codiceRegione, enConfidentialityCode confidentialityCode)
        {
            // Stays null for any DocumentType without a case below, such as PatientSummary, and
            // the caller then receives null.
            ClinicalDocument document  = null;


            switch (documentType)
            {
                case DocumentType.Prescrizione:
                    // Prescriptions go through a static GetDocument that takes only the XML,
                    // unlike the other branches, which create a builder instance.
                    document = CDA2Prescrizione.GetDocument(xmlMillewin);
                    break;
                case DocumentType.RegistrazioneConsensi:

                    // A consent registration is built only when codiceRegione equals one fixed
                    // lookup value; any other region code leaves document null.
                    if (codiceRegione == ConstantStrings.StringLookup.VSb8aYHvXo(unchecked(532504421 + -743745600) ^ -211243017))
                    {
                        CDA2ConsensoLazio objCons = new CDA2ConsensoLazio();
                        document = objCons.GetDocument(xmlMillewin,confidentialityCode);
                    }

                    break;

                case DocumentType.RestrizioneConsenso:

                    // Restriction and cancellation do not depend on the region code.
                    CDA2RestrizioneConsenso objRestr = new CDA2RestrizioneConsenso();
                    document = objRestr.GetDocument(xmlMillewin, confidentialityCode);
     
                    break;

                case DocumentType.AnnullamentoPrescrizione:

                    CDA2Annullamento objAnnull = new CDA2Annullamento();
                    document = objAnnull.GetDocument(xmlMillewin, confidentialityCode);

                    break;
            }

            return document;
        }

    }
}
