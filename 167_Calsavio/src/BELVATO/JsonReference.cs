/*
 * Wraps a list of JsonImmunization entries under Data. Each entry pairs identifiers, a description
 * and a patient id with two deletion flags and an error text. Every property wraps a field with no
 * checks, so Data starts null and the flags start false.
 */
using System.Collections.Generic;

namespace Calsavio.BELVATO
{
    public class JsonReference
    {
        private List<JsonImmunization> _Data;

        public List<JsonImmunization> Data
        {
            get { return _Data; }
            set { _Data = value; }
        }
    }

    public class JsonImmunization
    {
        private string _ImmunizationId;
        private string _MwId;
        private string _ImmuCheckData;
        private string _ImmuDescription;
        private string _PatientId;
        /// <summary>
        /// ToBeDeleted and Deleted are independent booleans. Nothing stops both from being true, or
        /// Deleted from being true while ToBeDeleted is false, so readers must decide how to handle
        /// each combination.
        /// </summary>
        private bool _ToBeDeleted;
        private bool _Deleted;
        private string _Error;

        public string ImmunizationId
        {
            get { return _ImmunizationId; }
            set { _ImmunizationId = value; }
        }

        public string MwId
        {
            get { return _MwId; }
            set { _MwId = value; }
        }

        public string ImmuCheckData
        {
            get { return _ImmuCheckData; }
            set { _ImmuCheckData = value; }
        }

        public string ImmuDescription
        {
            get { return _ImmuDescription; }
            set { _ImmuDescription = value; }
        }

        public string PatientId
        {
            get { return _PatientId; }
            set { _PatientId = value; }
        }

        public bool ToBeDeleted
        {
            get { return _ToBeDeleted; }
            set { _ToBeDeleted = value; }
        }

        public bool Deleted
        {
            get { return _Deleted; }
            set { _Deleted = value; }
        }

        public string Error
        {
            get { return _Error; }
            set { _Error = value; }
        }
    }
}
