namespace Beans
{
    /// <summary>
    /// beans per la classe cap
    /// </summary>
    public class Cap
    {

        int _id_cap;
        string _cap = "";
        string _comune = "";
        string _provincia = "";

        /// <summary>
        /// proprietà per settare l'id del cap
        /// </summary>
        public int IdCap
        {
            get { return _id_cap; }
            set { _id_cap = value; }
        }

        /// <summary>
        /// proprietà per il cap
        /// </summary>
        public string Id
        {
            get { return _cap; }
        }

        /// <summary>
        /// proprietà per il comune
        /// </summary>
        public string Comune
        {
            get { return _comune; }
        }

        /// <summary>
        /// proprietà per la provincia
        /// </summary>
        public string Provincia
        {
            get { return _provincia; }
        }

        /// <summary>
        /// costruttore senza id
        /// </summary>
        public Cap(string Cap, string Comune, string Provincia)
        {
            this._cap = Cap;
            this._comune = Comune;
            this._provincia = Provincia;
        }

        /// <summary>
        /// costruttore con id
        /// </summary>
        public Cap(int id_cap, string Cap, string Comune, string Provincia)
        {
            this._id_cap = id_cap;
            this._cap = Cap;
            this._comune = Comune;
            this._provincia = Provincia;
        }

    }
}
