/*
 * Holds a url and relation pair as strings, neither validated nor required, and both null until
 * set.
 */
namespace PCS.JSON
{
    public class Link
    {
        private string _url;
        private string _relation;

        public string url
        {
            get => _url;
            set => _url = value;
        }

        public string relation
        {
            get => _relation;
            set => _relation = value;
        }
    }
}
