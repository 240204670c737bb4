/*
 * Serves HttpServer requests whose URI has exactly three parts. It passes those parts, the posted
 * "__xml__" form value and the caller's IP address to the IRestController, then writes the
 * controller's reply into the response body.
 */
using System;
using System.IO;
using HttpServer;

namespace MilleUpdater
{
    class MilleUpdaterHttpModule : HttpServer.HttpModules.HttpModule
    {
        public IRestController Controller { get; set; }
        public MilleUpdaterHttpModule(IRestController controller)
        {
            Controller = controller;
        }

        ~MilleUpdaterHttpModule()
        { }
        
        public override bool Process(IHttpRequest request, IHttpResponse response, HttpServer.Sessions.IHttpSession session)
        {
	        // Any other part count gets no body, but the method still returns true.
	        if(request.UriParts.Length == 3)
	        {
				// LastValue takes the last "__xml__" value when the form repeats the field.
				string xmlstr = request.Form["__xml__"].LastValue;
				string response_msg = Controller.Route(request.UriParts, xmlstr, request.RemoteEndPoint.Address);
				this.response_out(response, response_msg);
	        }
	        
			return true;
        }

        public override bool AllowSecondaryProcessing
        {
			get { return true; }
		}

        /// <summary>
        /// Flush moves the buffered reply text into response.Body; without it the text would stay
        /// in the writer's buffer.
        /// </summary>
        private void response_out(IHttpResponse response, String response_msg)
        {
        	StreamWriter out_stream = new StreamWriter(response.Body);
			out_stream.WriteLine(response_msg);
			out_stream.Flush();
			response_msg = string.Empty;
			System.GC.Collect();
        }
    }
}
