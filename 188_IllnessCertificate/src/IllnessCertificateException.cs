/*
 * Defines the exception raised for certificate errors, which carries an
 * IllnessCertificateErrorType next to the message. It keeps that type across serialization by
 * writing and reading it under the "ErrorType" key.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web.UI;
using System.Xml.Serialization;
using Utility;
using log4net;
using Eu.Teltaza.MilleCommons.Utility;

namespace IllnessCertificate
{
    [Serializable()]
    public class IllnessCertificateException : System.Exception
    {
        /// <summary>
        /// Set only by the error-type constructor or by deserialization; the other three public
        /// constructors leave it at its default value.
        /// </summary>
        private IllnessCertificateErrorType errortype;

        public IllnessCertificateException() : base() { }
        public IllnessCertificateException(string message) : base(message) { }
        public IllnessCertificateException(string message, System.Exception inner) : base(message, inner) { }

        // A constructor is needed for serialization when an
        // exception propagates from a remoting server to the client. 
        protected IllnessCertificateException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
            // The key must match the one written in GetObjectData, or GetValue throws when the
            // exception is rebuilt.
            this.errortype = (IllnessCertificateErrorType)info.GetValue("ErrorType", typeof(IllnessCertificateErrorType));
        }

        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            // The base call stores message, inner exception and stack data before ErrorType is
            // added alongside them.
            base.GetObjectData(info, context);
            info.AddValue("ErrorType", errortype);
        }

        public IllnessCertificateException(IllnessCertificateErrorType errortype, String message) : base(message)
        {
            this.errortype = errortype;
        }

        public IllnessCertificateErrorType ErrorType
        {
            get { return errortype; }
        }

    }
}
