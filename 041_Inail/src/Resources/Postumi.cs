/*
 * Implements iPostumi with a field fixed at empty, so GetPostumi always returns an empty string.
 */
namespace Inail.Resources
{
    public class Postumi : iPostumi
    {
        private string postumi;

        public Postumi()
        {
            postumi = string.Empty;
        }

        public string GetPostumi()
        {
            return postumi;
        }
    }
}
