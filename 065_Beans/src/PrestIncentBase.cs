/*
 * A service or incentive entry with an Id, a type, a name and an optional price.
 */
namespace Beans
{
    public class PrestIncentBase
    {
        private string _id = string.Empty;
        public string Id
        {
            get { return this._id; }
            set { this._id = value; }
        }
        private string _tipo = string.Empty;
        public string Tipo
        {
            get { return this._tipo; }
            set { this._tipo = value; }
        }
        private string _nome = string.Empty;
        public string Nome
        {
            get { return this._nome; }
            set { this._nome = value; }
        }
        /// <summary>
        /// The price is nullable, so null means no price was set, which is distinct from a price of
        /// zero. The strings start empty.
        /// </summary>
        private decimal? _prezzo;
        public decimal? Prezzo
        {
            get { return this._prezzo; }
            set { this._prezzo = value; }
        }
    }
}
