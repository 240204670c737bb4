/*
 * Converts a SOAP exception into a DocumentalException, recovering the message, the error code and
 * the server stack trace when the detail holds a SharpDocumentalException as XML text.
 */
using System;
using System.Xml;

namespace CommonLib.Exceptions
{
    public class ExceptionsManager
    {
        public static DocumentalException convertSoapExceptionToDocumentalException(System.Web.Services.Protocols.SoapException ex)
        {
            // Only exceptions from this actor string are searched; for any other actor, or when no
            // detail node matches, the result has only the SOAP message and the default code.
            if (ex.Actor == "DralelixRI.DocumentService")
            {
                foreach (XmlNode node in ex.Detail.ChildNodes)
                {
                    if (node.Name == "SharpDocumentalException")
                    {
                        SharpDocumentalException sde = (SharpDocumentalException)ExceptionUtilities.Deserialize(node.InnerText);
                        // The server's stack trace becomes the message of the inner exception.
                        System.Exception serverStackTrace = new Exception(sde.StackTrace);
                        return new DocumentalException(sde.Message, sde.ErroreCode, serverStackTrace);
                    }
                }
                return new DocumentalException(ex.Message);
            }
            else
                return new DocumentalException(ex.Message);
        }

        public ExceptionsManager()
        {
        }
    }
}
