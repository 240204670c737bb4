namespace Beans
{
    /// <summary>
    /// Artefatto utilizzato per contenere la richiesta di ePrescription che deve essere processata
    /// </summary>
    public class ePrescription
    {
        /// <summary>
        /// Everything is set once in the constructor and exposed read-only.
        /// </summary>
        private string _id_paziente, _data, _id_prescription;
        /// <summary>
        /// The requesting user. It can be null if the caller passes null.
        /// </summary>
        private global::Beans.IdMwUser _id_user;


        /// <summary>
        /// Ottiene l'ID del paziente in MillewinDB
        /// </summary>
        public string IdPaziente { get { return _id_paziente; } }

        /// <summary>
        /// Ottiene la data di prenotazione
        /// </summary>
        public string Data { get { return _data; } }

        /// <summary>
        /// Ottiene l'ID di prescrizione in MillewinDB
        /// </summary>
        public string IdPrescription { get { return _id_prescription; } }

        /// <summary>
        /// Ottiene l'ID dell'utente che ha richiesto la ePrescription
        /// </summary>
        public IdMwUser IdUser { get { return _id_user; } }


        /// <summary>
        /// Crea un'istanza di ePrescription
        /// </summary>
        /// <param name="vIdPaziente">ID paziente in MillewinDB</param>
        /// <param name="vData">Data di prenotazione</param>
        /// <param name="vIdPrescription">ID di prescrizione in MillewinDB</param>
        /// <param name="vIdUser">ID dell'utente che ha richiesto la ePrescription</param>
        public ePrescription(string vIdPaziente,string vData, string vIdPrescription, global::Beans.IdMwUser vIdUser)
        {
            // The values are stored without any checks, so null or empty ones are kept as given.
            _id_paziente = vIdPaziente;
            _data = vData;
            _id_prescription = vIdPrescription;
            _id_user = vIdUser;
        }
    }
}
