/*
 * Holds the three '&'-separated parts that GetHierarchicDesignator reads from one component.
 */
namespace CDA2Utils.Decoders.Commons
{
    public class HierarchicDesignator
    {
        public string NamespaceID { get; set; }
        public string UniversalID { get; set; }
        public string UniversalIDType { get; set; }
    }
}
