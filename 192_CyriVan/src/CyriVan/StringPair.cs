/*
 * Holds two strings behind plain get and set methods; both start null and are stored exactly as
 * given.
 */
namespace CyriVan
{
    class StringPair
    {

        private string first;
        public string GetFirst()
        {
            return this.first;
        }
        public void SetFirst(string value)
        {
            this.first = value;
        }
        private string second;
        public string GetSecond()
        {
            return this.second;
        }
        public void SetSecond(string value)
        {
            this.second = value;
        }
    }
}
