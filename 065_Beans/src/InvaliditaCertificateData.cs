/*
 * Collects the patient, physician and clinical data of an invalidity certificate as plain
 * read/write properties, with no validation or conversion in any setter. Serialize turns the whole
 * object into an XML string with XmlSerializer. XmlSerializer writes public read/write properties,
 * so adding, renaming or retyping a property here changes the XML that Serialize produces.
 */
using Eu.Teltaza.MilleCommons.Beans;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

#pragma warning disable 1591

namespace Beans
{
    public class InvaliditaCertificateData
    {
	     private string pazientecognome;
        private string pazientenome;
        private string pazientecodicefiscale;
        /// <summary>
        /// Nullable, like the birth date and DataAcquisizione, so these three can be left unset.
        /// The bool flags always hold true or false and default to false.
        /// </summary>
        private Nullable<Sesso> pazientesesso;
        private Nullable<DateTime> pazientedatanascita;
        private string pazienteluogonascita;
        private string pazienteprovincianascita;
        private string pazientetesserasanitaria;
        private string pazientecodicecatastalecomunenascita;
        private string medicocodiceregione;
        private string medicocognome;
        private string mediconome;
        private string medicocodicefiscale;
        private string medicoiscrizionealbonumero;
        private string medicoiscrizionealboprovincia;
        private string pazienteaslappartenenza;
        private string diagnosi;
        private Nullable<DateTime> dataacquisizione;
        private string luogo;
        private Specializzazione medicospecializzazione;
        /// <summary>
        /// Intrasportabilita and IsIntrasportabilita have separate backing fields. Setting one
        /// leaves the other unchanged, and both end up in the serialized XML.
        /// </summary>
        private bool intrasportabilita;
        /// <summary>
        /// A string, while the neighbouring flags such as intrasportabilita and neoplastica are
        /// bools.
        /// </summary>
        private string nondeambulante;
        private string assistenza;
        private bool neoplastica;
        private bool gravita;
        /// <summary>
        /// CodiciICD9 and DescrizioneICD9 are separate lists, and nothing here keeps them the same
        /// length or in matching order. Callers that pair them by index must add to both together.
        /// </summary>
        private List<string> codiciicd9 = new List<string>();
        private List<string> descrizioneicd9 = new List<string>();
        /// <summary>
        /// The three lists start empty, so a new instance never returns null from them unless a
        /// caller assigns null.
        /// </summary>
        private List<TipoDomanda> tipidomanda = new List<TipoDomanda>();
        private string anamnesi;
        private string obiettivita;
        private string terapia;
        private string altro;
        private bool isIntrasportabilita;
        private bool isGiustificativo;
        /// <summary>
        /// Free text; nothing in this class checks it against a fixed set of values.
        /// </summary>
        private string tipoCertificato;
        private bool isArt41;
        private bool isPatologiaPsichiatrica;
        private bool isPatologiaANFFAS;
        private string codicePatologiaPsichiatrica;

        public string PazienteCognome
        {
            get { return pazientecognome; }
            set { pazientecognome = value; }
        }

        public string PazienteNome
        {
            get { return pazientenome; }
            set { pazientenome = value; }
        }

        public string PazienteCodicefiscale
        {
            get { return this.pazientecodicefiscale; }
            set { this.pazientecodicefiscale = value; }
        }

        public Nullable<Sesso> PazienteSesso
        {
            get { return this.pazientesesso; }
            set { this.pazientesesso = value; }
        }

        public Nullable<DateTime> PazienteDatanascita
        {
            get { return this.pazientedatanascita; }
            set { this.pazientedatanascita = value; }
        }

        public string PazienteLuogonascita
        {
            get { return this.pazienteluogonascita; }
            set { this.pazienteluogonascita = value; }
        }

        public string PazienteProvincianascita
        {
            get { return this.pazienteprovincianascita; }
            set { this.pazienteprovincianascita = value; }
        }

        public string PazienteTesserasanitaria
        {
            get { return this.pazientetesserasanitaria; }
            set { this.pazientetesserasanitaria = value; }
        }

        public string PazienteCodiceCatastaleComuneNascita
        {
            get { return this.pazientecodicecatastalecomunenascita; }
            set { this.pazientecodicecatastalecomunenascita = value; }
        }

        public string MedicoCodiceRegione
        {
            get { return this.medicocodiceregione; }
            set { this.medicocodiceregione = value; }
        }

        public string MedicoCognome
        {
            get { return this.medicocognome; }
            set { this.medicocognome = value; }
        }

        public string MedicoNome
        {
            get { return this.mediconome; }
            set { this.mediconome = value; }
        }

        public string MedicoCodicefiscale
        {
            get { return this.medicocodicefiscale; }
            set { this.medicocodicefiscale = value; }
        }

        public string MedicoIscrizionealbonumero
        {
            get { return this.medicoiscrizionealbonumero; }
            set { this.medicoiscrizionealbonumero = value; }
        }

        public string MedicoIscrizionealboprovincia
        {
            get { return this.medicoiscrizionealboprovincia; }
            set { this.medicoiscrizionealboprovincia = value; }
        }

        public string PazienteAslappartenenza
        {
            get { return this.pazienteaslappartenenza; }
            set { this.pazienteaslappartenenza = value; }
        }

        public string Diagnosi
        {
            get { return this.diagnosi; }
            set { this.diagnosi = value; }
        }

        public Nullable<DateTime> DataAcquisizione
        {
            get { return this.dataacquisizione; }
            set { this.dataacquisizione = value; }
        }

        public string Luogo
        {
            get { return this.luogo; }
            set { this.luogo = value; }
        }

        /// <summary>
        /// Null until assigned, like every string field here, because no field except the three
        /// lists has an initializer.
        /// </summary>
        public Specializzazione MedicoSpecializzazione
        {
            get { return this.medicospecializzazione; }
            set { this.medicospecializzazione = value; }
        }

        public bool Intrasportabilita
        {
            get { return this.intrasportabilita; }
            set { this.intrasportabilita = value; }
        }
        
         public string NonDeambulante
        {
            get { return this.nondeambulante; }
            set { this.nondeambulante = value; }
        }

        public bool IsPatologiaPsichiatrica
        {
            get { return this.isPatologiaPsichiatrica; }
            set { this.isPatologiaPsichiatrica = value; }
        }

        public bool IsPatologiaANFFAS
        {
            get { return this.isPatologiaANFFAS; }
            set { this.isPatologiaANFFAS = value; }
        }

        public string CodicePatologiaPsichiatrica
        {
            get { return this.codicePatologiaPsichiatrica; }
            set { this.codicePatologiaPsichiatrica = value; }
        }

        public string Assistenza
        {
            get { return this.assistenza; }
            set { this.assistenza = value; }
        }

        public bool Neoplastica
        {
            get { return this.neoplastica; }
            set { this.neoplastica = value; }
        }

        public bool Gravita
        {
            get { return this.gravita; }
            set { this.gravita = value; }
        }

        /// <summary>
        /// The setter replaces the reference; the previous list is neither copied nor merged.
        /// </summary>
        public List<string> CodiciICD9
        {
            get { return this.codiciicd9; }
            set { this.codiciicd9 = value; }
        }

        public List<string> DescrizioneICD9
        {
            get { return this.descrizioneicd9; }
            set { this.descrizioneicd9 = value; }
        }

        public List<TipoDomanda> TipiDomanda
        {
            get { return this.tipidomanda; }
            set { this.tipidomanda = value; }
        }

        public string Anamnesi
        {
            get { return this.anamnesi; }
            set { this.anamnesi = value; }
        }

        public string Obiettivita
        {
            get { return this.obiettivita; }
            set { this.obiettivita = value; }
        }

        public string Terapia
        {
            get { return this.terapia; }
            set { this.terapia = value; }
        }

        public string Altro
        {
            get { return this.altro; }
            set { this.altro = value; }
        }

        public bool IsIntrasportabilita
        {
            get { return this.isIntrasportabilita; }
            set { this.isIntrasportabilita = value; }
        }

        public bool IsGiustificativo
        {
            get { return this.isGiustificativo; }
            set { this.isGiustificativo = value; }
        }

        public string TipoCertificato
        {
            get { return this.tipoCertificato; }
            set { this.tipoCertificato = value; }
        }

        public bool IsArt41
        {
            get { return this.isArt41; }
            set { this.isArt41 = value; }
        }

        /// <summary>
        /// Builds the XmlSerializer from GetType(), so an instance of a derived class is serialized
        /// as its runtime type. That type needs a public parameterless constructor, which here is
        /// the implicit default one.
        /// </summary>
        public string Serialize()
        {
            XmlSerializer serializer = new XmlSerializer(GetType());
            // StringWriter reports UTF-16 as its encoding, so the XML declaration in the returned
            // string names utf-16 whatever encoding the text is later stored in.
            using (StringWriter textWriter = new StringWriter())
            {
                serializer.Serialize(textWriter, this);
                // The text is read before the using block disposes the writer.
                return textWriter.ToString();
            }
        }
    }
}
