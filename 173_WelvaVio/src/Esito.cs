namespace WelvaVio
{
    // Modello per l'esito dell'esame
    public class Esito
    {
        /// <summary>
        /// Arruolamento.codiceEsito refers to this code.
        /// </summary>
        public string codiceEsito { get; set; }
        public string descrizioneEsito { get; set; }
    }
}
