/*
 * Top-level holder with a total, links, an id and bundles. Total is an int that defaults to 0 and
 * is set on its own, so nothing keeps it equal to the bundle count, and both lists stay null until
 * assigned.
 */
using System.Collections.Generic;

namespace PCS.JSON
{
    public class RootObject
    {
        private int _total;
        private List<Link> _link;
        private string _id;
        private List<Bundle> _bundle;

        public int total
        {
            get => _total;
            set => _total = value;
        }

        public List<Link> link
        {
            get => _link;
            set => _link = value;
        }

        public string id
        {
            get => _id;
            set => _id = value;
        }

        public List<Bundle> bundle
        {
            get => _bundle;
            set => _bundle = value;
        }
    }
}
