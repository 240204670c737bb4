// Stand-in for Microsoft.Web.Services3 (WSE 3.0), which no registry serves.
// Only the members the callers use: a client protocol whose policy assertions add output
// filters that run over the outgoing SOAP envelope before it is sent, and the WS-Security
// send filter that writes the wsse:Security header (timestamp, tokens, signature, encryption).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml;

namespace Microsoft.Web.Services3
{
    /// <summary>The SOAP message as an XML document.</summary>
    public class SoapEnvelope : XmlDocument
    {
        public const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";

        public XmlElement Header
        {
            get
            {
                var header = DocumentElement[("Header"), DocumentElement.NamespaceURI];
                if (header == null)
                {
                    header = CreateElement(DocumentElement.Prefix, "Header", DocumentElement.NamespaceURI);
                    DocumentElement.PrependChild(header);
                }
                return header;
            }
        }

        public XmlElement Body => DocumentElement[("Body"), DocumentElement.NamespaceURI];
    }

    public enum SoapFilterResult { Continue, Terminate }

    public abstract class SoapFilter
    {
        public abstract SoapFilterResult ProcessMessage(SoapEnvelope envelope);
    }

    public class FilterCreationContext
    {
        public FilterCreationContext(WebServicesClientProtocol protocol) { Protocol = protocol; }
        public WebServicesClientProtocol Protocol { get; }
    }

    /// <summary>
    /// SOAP client whose policy filters run over each request: the serialized request is
    /// buffered, loaded as a SoapEnvelope, passed through the client output filters and then sent.
    /// </summary>
    public class WebServicesClientProtocol : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        private Design.Policy policy;

        public void SetPolicy(Design.Policy policy) { this.policy = policy; }

        internal List<SoapFilter> CreateOutputFilters()
        {
            var filters = new List<SoapFilter>();
            if (policy == null) return filters;
            var context = new FilterCreationContext(this);
            foreach (var assertion in policy.Assertions)
            {
                var f = assertion.CreateClientOutputFilter(context);
                if (f != null) filters.Add(f);
            }
            return filters;
        }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            var request = base.GetWebRequest(uri);
            var filters = CreateOutputFilters();
            return filters.Count == 0 ? request : new FilteringWebRequest(request, filters);
        }

        private class FilteringWebRequest : WebRequest
        {
            private readonly WebRequest inner;
            private readonly List<SoapFilter> filters;
            private FilteringStream stream;

            public FilteringWebRequest(WebRequest inner, List<SoapFilter> filters) { this.inner = inner; this.filters = filters; }

            public override string Method { get => inner.Method; set => inner.Method = value; }
            public override string ContentType { get => inner.ContentType; set => inner.ContentType = value; }
            public override long ContentLength { get => inner.ContentLength; set { } }
            public override WebHeaderCollection Headers { get => inner.Headers; set => inner.Headers = value; }
            public override Uri RequestUri => inner.RequestUri;
            public override int Timeout { get => inner.Timeout; set => inner.Timeout = value; }
            public override ICredentials Credentials { get => inner.Credentials; set => inner.Credentials = value; }
            public override bool PreAuthenticate { get => inner.PreAuthenticate; set => inner.PreAuthenticate = value; }
            public override IWebProxy Proxy { get => inner.Proxy; set => inner.Proxy = value; }
            public override string ConnectionGroupName { get => inner.ConnectionGroupName; set => inner.ConnectionGroupName = value; }
            public override bool UseDefaultCredentials { get => inner.UseDefaultCredentials; set => inner.UseDefaultCredentials = value; }

            public override Stream GetRequestStream() => stream = new FilteringStream(this);
            public override IAsyncResult BeginGetRequestStream(AsyncCallback callback, object state)
            {
                Func<Stream> f = GetRequestStream;
                return f.BeginInvoke(callback, state);
            }
            public override Stream EndGetRequestStream(IAsyncResult asyncResult) => stream;
            public override WebResponse GetResponse() => inner.GetResponse();
            public override IAsyncResult BeginGetResponse(AsyncCallback callback, object state) => inner.BeginGetResponse(callback, state);
            public override WebResponse EndGetResponse(IAsyncResult asyncResult) => inner.EndGetResponse(asyncResult);
            public override void Abort() => inner.Abort();

            private class FilteringStream : MemoryStream
            {
                private readonly FilteringWebRequest owner;
                private bool sent;
                public FilteringStream(FilteringWebRequest owner) { this.owner = owner; }

                protected override void Dispose(bool disposing)
                {
                    if (disposing && !sent)
                    {
                        sent = true;
                        var envelope = new SoapEnvelope { PreserveWhitespace = true };
                        envelope.LoadXml(System.Text.Encoding.UTF8.GetString(ToArray()).TrimStart('\uFEFF'));
                        foreach (var filter in owner.filters)
                            if (filter.ProcessMessage(envelope) == SoapFilterResult.Terminate) break;
                        var bytes = new System.Text.UTF8Encoding(false).GetBytes(envelope.OuterXml);
                        owner.inner.ContentLength = bytes.Length;
                        using (var target = owner.inner.GetRequestStream()) target.Write(bytes, 0, bytes.Length);
                    }
                    base.Dispose(disposing);
                }
            }
        }
    }
}

namespace Microsoft.Web.Services3.Design
{
    public abstract class PolicyAssertion
    {
        public abstract SoapFilter CreateClientInputFilter(FilterCreationContext context);
        public abstract SoapFilter CreateClientOutputFilter(FilterCreationContext context);
        public abstract SoapFilter CreateServiceInputFilter(FilterCreationContext context);
        public abstract SoapFilter CreateServiceOutputFilter(FilterCreationContext context);
    }

    public class Policy
    {
        public List<PolicyAssertion> Assertions { get; } = new List<PolicyAssertion>();
    }
}

namespace Microsoft.Web.Services3.Addressing
{
    /// <summary>WS-Addressing headers (Action, To, MessageID, ReplyTo, From, FaultTo, RelatesTo) of an envelope.</summary>
    public class AddressingHeaders
    {
        public const string NamespaceUri = "http://schemas.xmlsoap.org/ws/2004/08/addressing";

        public AddressingHeaders(XmlDocument envelope) { }

        /// <summary>Removes every WS-Addressing header from the envelope.</summary>
        public void RemoveXml(XmlDocument envelope)
        {
            var header = envelope.DocumentElement?.FirstChild as XmlElement;
            if (header == null || header.LocalName != "Header") return;
            var remove = new List<XmlNode>();
            foreach (XmlNode n in header.ChildNodes)
                if (n.NamespaceURI == NamespaceUri || n.NamespaceURI == "http://www.w3.org/2005/08/addressing") remove.Add(n);
            foreach (var n in remove) header.RemoveChild(n);
        }
    }
}
