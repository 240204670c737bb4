//Il namespace deve avere come nome il nome dell'assembly
namespace RalreDor
{
    //e' un oggetto DraratiaResponse di qualsiasi chiamata
    public class Response
    {
        /// <summary>
        /// Callers compare code with a single success value and read message only when the code
        /// differs.
        /// </summary>
        private string _code;
        private string _message;

        //getter e setter di code
        public string code
        {
            get { return _code; }
            set { _code = value; }
        }

        //getter e setter di message
        public string message
        {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// Each response constructor calls Loader.Initialize, as the COM class and the form do, so
        /// it runs whichever of these types is created first.
        /// </summary>
        public Response()
        {
            ModuleInit.Loader.Initialize();
        }
    }

    //DraratiaResponse della startSession
    public class OpenSignSessionResponse : Response
    {
        private string _session;

        //getter e setter di questo valore
        public string session
        {
            get { return _session; }
            set { _session = value; }
        }

        public OpenSignSessionResponse()
        {
            ModuleInit.Loader.Initialize();
        }
    }


    //DraratiaResponse della closeSession
    public class CloseSignSessionResponse : Response
    {
        /// <summary>
        /// Filled from the close response like the other response fields.
        /// </summary>
        private string _session;

        //getter e setter di questo valore
        public string session
        {
            get { return _session; }
            set { _session = value; }
        }

        public CloseSignSessionResponse()
        {
            ModuleInit.Loader.Initialize();
        }
    }

    //DraratiaResponse della synchSignDoc
    public class SignDocResponse : Response
    {
        private string _session;
        /// <summary>
        /// SignPdf decodes this base64 text into the bytes it saves. SignDocString returns the text
        /// unchanged.
        /// </summary>
        private string _base64DocSigned;

        //getter e setter di questo valore
        public string session
        {
            get { return _session; }
            set { _session = value; }
        }

        //getter e setter di questo valore
        public string base64DocSigned
        {
            get { return _base64DocSigned; }
            set { _base64DocSigned = value; }
        }

        public SignDocResponse()
        {
            ModuleInit.Loader.Initialize();
        }
    }
}
