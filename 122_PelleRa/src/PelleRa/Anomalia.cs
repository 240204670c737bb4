namespace PelleRa
{
    /// <summary>
    /// Class Anomalia.
    /// </summary>
    public class Anomalia
    {
        /// <summary>
        /// Gets or sets the messaggio.
        /// </summary>
        /// <value>The messaggio.</value>
        public string Messaggio { get; set; }
        /// <summary>
        /// Gets or sets the identifier assistito.
        /// </summary>
        /// <value>The identifier assistito.</value>
        public string IdAssistito { get; set; }
        /// <summary>
        /// Gets or sets the identifier art.
        /// </summary>
        /// <value>The identifier art.</value>
        public string IdArt { get; set; }
    }
}
