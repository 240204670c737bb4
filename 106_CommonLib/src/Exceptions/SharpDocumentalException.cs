/*
 * XML-serializable record of an error's message, ErrorCodes value and stack trace, which
 * ExceptionUtilities uses to carry a DocumentalException as text.
 */
using System;

namespace CommonLib.Exceptions
{
    [Serializable]
    public class SharpDocumentalException
    {
        public SharpDocumentalException()
        {
            Message = string.Empty;
            ErroreCode = ErrorCodes.INTERNALERROR;
            StackTrace = string.Empty;
            // Captures the stack at construction, also during deserialization; a StackTrace
            // element in the XML then replaces it, and ErroreCode stays INTERNALERROR if the XML
            // lacks it.
            if (Environment.StackTrace != null) StackTrace = Environment.StackTrace;
        }

        public SharpDocumentalException(DocumentalException de)
        {
            Message = string.Empty;
            ErroreCode = ErrorCodes.INTERNALERROR;
            StackTrace = string.Empty;
            // The stack captured here is where this object is built, not the stack stored on de.
            if (Environment.StackTrace != null) StackTrace = Environment.StackTrace;
            ErroreCode = de.errorCodes;
            Message = de.Message;
        }

        [System.Xml.Serialization.XmlElement("Message")] 
        public string Message { get; set; }

        [System.Xml.Serialization.XmlElement("ErroreCode")] 
        public ErrorCodes ErroreCode { get; set; }

        [System.Xml.Serialization.XmlElement("StackTrace")] 
        public string StackTrace { get; set; }
    }
}
