namespace Beans
{
    /// <summary>
    /// Problema base clinico, inteso come classificazione di malattie (un tassonomia) da poter anche utilizzare nella storia clinica del paziente, 
    /// sia per la scelta delle malattie su cui contattare il paziente e organizzare un esame che per aggiornare la storia clinica del paziente
    /// </summary>
    public class ProblemaBase
    {
        public ProblemaBase()
        {
        }

        private string id = string.Empty;
        /// <summary>
        /// <guid>Codice univoco del problema medico</guid>
        /// </summary>
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// A code with a subcode may come dotted here or split using Icd9_sub; both fields are
        /// separate and not synced.
        /// </summary>
        private string icd9 = string.Empty;
        /// <summary>
        /// <icd9>ICD Principale in formato intero se possibile, oppure con un punto dopo l'ICD (con sottocodice). Un punto è usato come delimitatore 
        /// tra il componente di codice principale e il componente di codice aggiuntivo. </icd9>
        /// </summary>
        public string Icd9
        {
            get { return icd9; }
            set { icd9 = value; }
        }

        /// <summary>
        /// Independent of Icd9; setting one does not update the other.
        /// </summary>
        private string icd9_sub = string.Empty;
        /// <summary>
        /// <icd9_sub>ICD principale sottocodice</icd9_sub>
        /// </summary>
        public string Icd9_sub
        {
            get { return icd9_sub; }
            set { icd9_sub = value; }
        }

        private string descrizione = string.Empty;
        /// <summary>
        /// <descrizione>Descrizione problema</descrizione>
        /// </summary>
        public string Descrizione
        {
            get { return descrizione; }
            set { this.descrizione = value; }
        }

        /// <summary>
        /// Free text; its meaning depends on the licence, as the tag says.
        /// </summary>
        private string livello = string.Empty;
        /// <summary>
        /// <livello>Livello problema (dip. dalla licenza)</livello>
        /// </summary>
        public string Livello
        {
            get { return livello; }
            set { livello = value; }
        }
    }
}
