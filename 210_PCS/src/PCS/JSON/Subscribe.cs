/*
 * Describes a subscription request with lower-case property names, so a serializer that uses names
 * as written emits lower-case keys. FromCode builds a subscription for one code: the code becomes
 * id, code and the notification filter. Description, role, hospital, aid, department and the
 * notification's id and resource type are fixed strings from Encoding.GetString.
 */
using PCS.Interfaces;
using System.Collections.Generic;


namespace PCS.JSON
{


  public class Subscribe
  {
        string _id;
        public string id
        {
            get { return _id; }
            set
            {
                _id = value;
            }
        }

        string _description;
        public string description
        {
            get { return _description; }
            set
            {
                _description = value;
            }
        }

        string _code;
        public string code
        {
            get { return _code; }
            set
            {
                _code = value;
            }
        }


        /// <summary>
        /// Null until assigned; FromCode always sets it to a single-entry list.
        /// </summary>
        List<ResourceNotify> _resourceNotify;
        public List<ResourceNotify> resourceNotify
        {

            get { return _resourceNotify; }
            set
            {
                _resourceNotify = value;
            }
        }



        string _role;
        public string role
        {
            get { return _role; }
            set
            {
                _role = value;
            }
        }

        string _hospital;
        public string hospital
        {
            get { return _hospital; }
            set
            {
                _hospital = value;
            }
        }
        string _aid;
        public string aid
        {
            get { return _aid; }
            set
            {
                _aid = value;
            }
        }

        string _department;
        public string department
        {
            get { return _department; }
            set
            {
                _department = value;
            }
        }


        /// <summary>
        /// Internal, so only code in the same assembly can build a subscription this way. The same
        /// input fills id, code and filterCareProvisioner, so a null code leaves all three null.
        /// The other values do not depend on the input and are identical on every call.
        /// </summary>
        internal static Subscribe FromCode(string code)
        {
            var _subscribe = new Subscribe();
            _subscribe.id = code;
            _subscribe.description = Encoding.GetString(45, 32, 75, 101, 186);
            _subscribe.code = code;
            // A single ResourceNotify with one fixed id and a fixed resourceType; only its filter
            // follows the code.
            _subscribe.resourceNotify = new List<ResourceNotify> {
                                                                                                             new ResourceNotify{ids = new List<string> { Encoding.GetString(160, 199, 106, 31) },
                                                                                                                                         filterCareProvisioner = code,
                                                                                                                                         resourceType = Encoding.GetString(199, 196, 145) }};
            _subscribe.role = Encoding.GetString(106, 109, 43);
            _subscribe.hospital = Encoding.GetString(70, 116, 156, 121);
            _subscribe.aid = Encoding.GetString(240, 38, 221, 92, 247, 85);
            _subscribe.department = Encoding.GetString(70, 116, 156, 119);
            return _subscribe;
        }
    }
}
