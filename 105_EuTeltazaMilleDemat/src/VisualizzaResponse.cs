/*
 * Holds the data of one response as a plain container of settable values, with no behaviour of its
 * own. Each private field is read and written through one public property that returns it or
 * stores the given value unchanged, without checks, parsing or conversion. Most values are
 * strings, including dates and codes, so their format is whatever the code filling the object
 * supplies. The two members that are not strings are a nested InfoAnagAssistito object and a list
 * of ElencoDettagliPrescrizioni items. Both are held by reference, so whoever sets them and
 * whoever reads them share the same object.
 */
using System.Collections.Generic;

namespace Eu.Teltaza.MilleDemat
{
    /// <summary>
    /// The class declares no constructor, so a new instance has every field set to null until a
    /// setter runs; readers must expect null for any value that was never assigned.
    /// </summary>
    public class VisualizzaResponse
    {
        /// <summary>
        /// Each backing field is named after its property with a trailing "1". The property names
        /// are what other code and any name-based mapping see, so renaming a property changes the
        /// visible shape while renaming a field does not.
        /// </summary>
        private string cap1;
        private string codSpecializzazione1;
        private string comune1;
        private string dataCompilazione1;
        private string indirMedico1;
        private string numIscrizAlbo1;
        private string provincia1;
        private string telefMedico1;
        private string tipoPrescrizione1;
        private string codAsLAo1;
        private string codStruttura1;
        private string specialClinica1;
        private string testata11;
        private string testata21;
        private string codDiagnosi1;
        private string descrizioneDiagnosi1;
        /// <summary>
        /// The one nested object in the response; it stays null unless infoAnagAssistito is
        /// assigned.
        /// </summary>
        private InfoAnagAssistito infoAnagAssistito1;
        private string codRegione1;
        private string cfmedico1;
        /// <summary>
        /// Holds whatever list instance the setter receives, including null. No empty list is
        /// created by default.
        /// </summary>
        private List<ElencoDettagliPrescrizioni> elencoDettagliPrescrizioni1;
        private string protocolloTransazione1;
        private string dataRicezione1;
        private string nomemedico1;
        private string cognomemedico1;
        private string nrbe1;
        private string pinNrbe1;
        private string statoProcesso1;
        private string codCatRicetta1;
        private string dataInserimento1;
        private string codEsitoVisualizzazione1;
        private string flagPromemoria1;
        private string pdfPromemoria1;

        /// <summary>
        /// Like every other property below, the getter returns the field and the setter overwrites
        /// it with no validation, so empty strings and null are stored as given.
        /// </summary>
        public string cap
        {
            get
            {
                return this.cap1;
            }
            set
            {
                this.cap1 = value;
            }
        }

        public string codSpecializzazione
        {
            get
            {
                return this.codSpecializzazione1;
            }
            set
            {
                this.codSpecializzazione1 = value;
            }
        }

        public string comune
        {
            get
            {
                return this.comune1;
            }
            set
            {
                this.comune1 = value;
            }
        }

        public string dataCompilazione
        {
            get
            {
                return this.dataCompilazione1;
            }
            set
            {
                this.dataCompilazione1 = value;
            }
        }

        public string indirMedico
        {
            get
            {
                return this.indirMedico1;
            }
            set
            {
                this.indirMedico1 = value;
            }
        }

        public string numIscrizAlbo
        {
            get
            {
                return this.numIscrizAlbo1;
            }
            set
            {
                this.numIscrizAlbo1 = value;
            }
        }

        public string provincia
        {
            get
            {
                return this.provincia1;
            }
            set
            {
                this.provincia1 = value;
            }
        }

        public string telefMedico
        {
            get
            {
                return this.telefMedico1;
            }
            set
            {
                this.telefMedico1 = value;
            }
        }

        public string tipoPrescrizione
        {
            get
            {
                return this.tipoPrescrizione1;
            }
            set
            {
                this.tipoPrescrizione1 = value;
            }
        }

        /// <summary>
        /// The property casing (codASLAo) differs from its field (codAsLAo1) beyond the trailing
        /// "1", so a search by exact name finds only one of them.
        /// </summary>
        public string codASLAo
        {
            get
            {
                return this.codAsLAo1;
            }
            set
            {
                this.codAsLAo1 = value;
            }
        }

        public string codStruttura
        {
            get
            {
                return this.codStruttura1;
            }
            set
            {
                this.codStruttura1 = value;
            }
        }

        public string specialClinica
        {
            get
            {
                return this.specialClinica1;
            }
            set
            {
                this.specialClinica1 = value;
            }
        }

        /// <summary>
        /// The trailing "1" here is part of the property name, so testata1 is backed by testata11,
        /// and testata2 by testata21.
        /// </summary>
        public string testata1
        {
            get
            {
                return this.testata11;
            }
            set
            {
                this.testata11 = value;
            }
        }

        public string testata2
        {
            get
            {
                return this.testata21;
            }
            set
            {
                this.testata21 = value;
            }
        }

        public string codDiagnosi
        {
            get
            {
                return this.codDiagnosi1;
            }
            set
            {
                this.codDiagnosi1 = value;
            }
        }

        public string descrizioneDiagnosi
        {
            get
            {
                return this.descrizioneDiagnosi1;
            }
            set
            {
                this.descrizioneDiagnosi1 = value;
            }
        }

        /// <summary>
        /// Returns the stored reference itself, so changes made to the returned object are visible
        /// to every other holder of this response.
        /// </summary>
        public InfoAnagAssistito infoAnagAssistito
        {
            get
            {
                return this.infoAnagAssistito1;
            }
            set
            {
                this.infoAnagAssistito1 = value;
            }
        }

        public string codRegione
        {
            get
            {
                return this.codRegione1;
            }
            set
            {
                this.codRegione1 = value;
            }
        }

        /// <summary>
        /// The field uses all lower case after "cf" (cfmedico1) while the property is cfMedico;
        /// nomeMedico and cognomeMedico follow the same pattern.
        /// </summary>
        public string cfMedico
        {
            get
            {
                return this.cfmedico1;
            }
            set
            {
                this.cfmedico1 = value;
            }
        }

        /// <summary>
        /// The getter hands out the stored list, not a copy, so adding or removing items through it
        /// changes this response. Assigning a new list replaces the whole collection rather than
        /// merging with it.
        /// </summary>
        public List<ElencoDettagliPrescrizioni> elencoDettagliPrescrizioni
        {
            get
            {
                return this.elencoDettagliPrescrizioni1;
            }
            set
            {
                this.elencoDettagliPrescrizioni1 = value;
            }
        }

        public string protocolloTransazione
        {
            get
            {
                return this.protocolloTransazione1;
            }
            set
            {
                this.protocolloTransazione1 = value;
            }
        }

        /// <summary>
        /// Kept as a string, like dataCompilazione and dataInserimento, so no date parsing or
        /// ordering happens here; comparing two such values compares text, not time.
        /// </summary>
        public string dataRicezione
        {
            get
            {
                return this.dataRicezione1;
            }
            set
            {
                this.dataRicezione1 = value;
            }
        }

        public string nomeMedico
        {
            get
            {
                return this.nomemedico1;
            }
            set
            {
                this.nomemedico1 = value;
            }
        }

        public string cognomeMedico
        {
            get
            {
                return this.cognomemedico1;
            }
            set
            {
                this.cognomemedico1 = value;
            }
        }

        /// <summary>
        /// nrbe and pinNrbe are stored separately, and nothing in this class ties one to the other
        /// or checks that both are set.
        /// </summary>
        public string nrbe
        {
            get
            {
                return this.nrbe1;
            }
            set
            {
                this.nrbe1 = value;
            }
        }

        public string pinNrbe
        {
            get
            {
                return this.pinNrbe1;
            }
            set
            {
                this.pinNrbe1 = value;
            }
        }

        /// <summary>
        /// A free-form string; the class compares it against no value and defines no set of allowed
        /// states.
        /// </summary>
        public string statoProcesso
        {
            get
            {
                return this.statoProcesso1;
            }
            set
            {
                this.statoProcesso1 = value;
            }
        }

        public string codCatRicetta
        {
            get
            {
                return this.codCatRicetta1;
            }
            set
            {
                this.codCatRicetta1 = value;
            }
        }

        public string dataInserimento
        {
            get
            {
                return this.dataInserimento1;
            }
            set
            {
                this.dataInserimento1 = value;
            }
        }

        /// <summary>
        /// Stored without interpretation. Nothing here checks it, so the other fields may be set or
        /// null whatever this value holds.
        /// </summary>
        public string codEsitoVisualizzazione
        {
            get
            {
                return this.codEsitoVisualizzazione1;
            }
            set
            {
                this.codEsitoVisualizzazione1 = value;
            }
        }

        /// <summary>
        /// Independent of pdfPromemoria: setting either one leaves the other unchanged, and nothing
        /// here enforces that they agree.
        /// </summary>
        public string flagPromemoria
        {
            get
            {
                return this.flagPromemoria1;
            }
            set
            {
                this.flagPromemoria1 = value;
            }
        }

        /// <summary>
        /// Held as a string exactly as assigned; this class does no decoding or conversion to
        /// bytes.
        /// </summary>
        public string pdfPromemoria
        {
            get
            {
                return this.pdfPromemoria1;
            }
            set
            {
                this.pdfPromemoria1 = value;
            }
        }
    }
}
