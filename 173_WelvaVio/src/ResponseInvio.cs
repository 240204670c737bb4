namespace WelvaVio
{
    // Modello per la risposta di invio
    public class ResponseInvio
    {
        /// <summary>
        /// pdf is a plain string; nothing in this class decodes or checks its content.
        /// </summary>
        public string pdf { get; set; }
        public string idSchedaScreening { get; set; }
    }
}
