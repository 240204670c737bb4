namespace FSEINI.Access.Models
{
    /// <summary>
    /// Mille Access 1.0.2 - Modella informazioni carattterizzanti l'Istituzione afferente all'estensore del documento
    /// </summary>
    public class Institution
    {
        /// <summary>
        /// [Obbligatorio] Descrittore dell'Istituzione
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// [Obbligatorio] Identificativo dell'Istituzione
        /// </summary>
        public string Identifier { get; set; }
    }
}
