using System.Collections.Generic;

namespace TorriTro
{
    /// <summary>
    /// The FHIR Bundle the COT returns after activating a pathway, with only the part AttivaPercorso
    /// reads: entry[0].resource.identifier[0].value is the care-plan id it then opens.
    /// </summary>
    public class Bundle
    {
        public List<BundleEntry> Entry { get; set; }
    }

    public class BundleEntry
    {
        public BundleResource Resource { get; set; }
    }

    public class BundleResource
    {
        public List<BundleIdentifier> Identifier { get; set; }
    }

    public class BundleIdentifier
    {
        public string System { get; set; }
        public string Value { get; set; }
    }
}
