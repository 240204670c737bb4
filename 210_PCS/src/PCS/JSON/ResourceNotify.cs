/*
 * Data holder naming a resource type, a list of ids and a filterCareProvisioner value; the ids
 * list is never created here, so it is null until a caller assigns one.
 */
using System.Collections.Generic;

namespace PCS.JSON
{
    public class ResourceNotify
    {
        private List<string> _ids;
        private string _resourceType;
        private string _filterCareProvisioner;

        public List<string> ids
        {
            get => _ids;
            set => _ids = value;
        }

        public string resourceType
        {
            get => _resourceType;
            set => _resourceType = value;
        }

        public string filterCareProvisioner
        {
            get => _filterCareProvisioner;
            set => _filterCareProvisioner = value;
        }
    }
}
