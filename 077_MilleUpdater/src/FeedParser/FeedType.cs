/*
 * Lists the three recognized feed formats: RSS, RDF and Atom.
 */
namespace FeedParser
{
    public enum FeedType
    {
        RSS,
        RDF,
        Atom
    }
}
