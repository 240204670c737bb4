/*
 * Adds to the certificate data class a helper that writes the whole instance out as an XML string,
 * plus an IDisposable member that does no work.
 */
using System;
using System.IO;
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
    public partial class IllnessCertificateData : IDisposable
    {
        #region serialization

        /// <summary>
        /// Non usare. Verrà esternalizzato in un serializzatore generico
        /// </summary>
        [Obsolete("Non usare. Verrà esternalizzato in un serializzatore generico")]
        public String Serialize()
        {
            XmlSerializer xmlserializer = new XmlSerializer(typeof(IllnessCertificateData));
            using (StringWriter sw = new StringWriter())
            {
                // XmlSerializer writes the public read/write properties of the object.
                // StringWriter reports UTF-16, so the XML declaration in the returned string names
                // that encoding.
                xmlserializer.Serialize(sw, this);
                return sw.ToString();
            }
        }
        #endregion

        #region IDisposable Members

        public void Dispose() { }
        #endregion
    }
}
