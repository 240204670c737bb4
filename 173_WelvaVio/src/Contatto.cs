namespace WelvaVio
{
    // Modello per una motivazione di contatto
    public class Contatto
    {
        /// <summary>
        /// idMotivazioneContatto in Arruolamento refers to this id.
        /// </summary>
        public string id { get; set; }
        public string descrizione { get; set; }
        public string descrizioneTipologia { get; set; }
    }
}
