/*
 * Builds a SyncML message object: a header filled with source, target, protocol and DTD versions
 * and a credential, plus a body made from a method class, a command and an optional payload. The
 * parameterless constructor sets both endpoints to "localhost" and uses credential type NONE. The
 * four-argument constructor takes the target and the DTD version from the caller and stores the
 * user and password as the credential. Each CreateBody call replaces any earlier body, so only the
 * last call counts.
 */
using SyncMLContract;
using System;

namespace SyncMLLibCommon
{
    /// <summary>
    /// SyncML entity creator.
    /// 
    /// This class is use to create SyncML protocol entities
    /// 
    /// http://www.openmobilealliance.org/tech/affiliates/syncml/syncmlindex.html#syncml-index-specs
    /// </summary>
    public class SyncML
    {


        /// <summary>
        /// Both constructors write this into VerProt; only the parameterless constructor also uses
        /// the DTD constant, while the other takes the DTD version from the caller.
        /// </summary>
        public const string VER_PROTOCOL_10 = "1.1";
        public const string VER_DTD_1302 = "13.02";
        private SyncMLHdr _header;
        private SyncMLBody _body;

        public SyncMLHdr Header
        {
            get
            {
                return this._header;
            }
            set
            {
                this._header = value;
            }
        }
        public SyncMLBody Body { get { return _body; } set { this._body = value; } }

        public SyncML()
        {
            _header = new SyncMLHdr();
            _header.Source = "localhost";
            _header.Target = "localhost";
            _header.VerProt = SyncML.VER_PROTOCOL_10;
            _header.VerDTD = SyncML.VER_DTD_1302;
            // Default authentication type NONE on creation new syncml entity
            SyncMLHCred cred = new SyncMLHCred();
            cred.Type = SyncMLHCredType.NONE;
            _header.Credential = cred;
        }

        /// <summary>
        /// Credential Data is the user and password joined by a colon; for example "u" and "p" give
        /// "u:p". Neither part is escaped, so a colon inside the user name looks the same as the
        /// separator.
        /// </summary>
        public SyncML(string target, String verDTD, string millenetUsr, string millenetPwd)
        {
            _header = new SyncMLHdr();
            _header.Source = "localhost";
            _header.Target = target;
            _header.VerProt = SyncML.VER_PROTOCOL_10;
            _header.VerDTD = verDTD;
            SyncMLHCred cred = new SyncMLHCred();
            cred.Type = SyncMLHCredType.MILLENET;
            cred.Data = millenetUsr + ":" + millenetPwd;
            _header.Credential = cred;
        }

        /// <summary>
        /// Setup syncml Body
        /// </summary>
        /// <param name="methodClass">Method Class type</param>
        /// <param name="methodCommand">Method Command (GET, PUT, ALL)</param>
        public void CreateBody(MethodClass methodClass, MethodCommand methodCommand)
        {
            SyncMLBody body = new SyncMLBody();
            body.MClass = methodClass;
            body.MCommand = methodCommand;
            this._body = body;
        }

        /// <summary>
        /// Works like the two-argument overload, but also stores the payload and the JSON
        /// connection parameters exactly as given, including null.
        /// </summary>
        public void CreateBody(MethodClass methodClass, MethodCommand methodCommand, String data, String jsonConnectionParameters)
        {
            SyncMLBody body = new SyncMLBody();
            body.MClass = methodClass;
            body.MCommand = methodCommand;
            body.Data = data;
            body.JsonConnectionParameters = jsonConnectionParameters;
            this._body = body;
        }

    }
}
