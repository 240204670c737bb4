using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Hl7.Fhir.Rest;
using Hl7.Fhir.Serialization;

namespace Eu.Teltaza.MilleCommons.FhirManager
{
    /// <summary>
    /// The FHIR client as FhirManager drives it: the served SDK's client (Hl7.Fhir.R4B 5.x, whose
    /// client runs on HttpClient) with the older client's hooks put back through a message handler:
    /// OnBeforeRequest / OnAfterResponse on the raw request and response, and PreferredFormat,
    /// PreferredReturn, Timeout and ParserSettings on the client itself.
    /// </summary>
    public class FhirClient : Hl7.Fhir.Rest.FhirClient
    {
        public FhirClient(string endpoint) : this(endpoint, new RawHooks())
        {
        }

        private FhirClient(string endpoint, RawHooks hooks) : base(endpoint, FhirClientSettings.CreateDefault(), hooks)
        {
            hooks.Client = this;
            if (Settings.ParserSettings == null)
                Settings.ParserSettings = new ParserSettings();
        }

        public event EventHandler<BeforeRequestEventArgs> OnBeforeRequest;

        public event EventHandler<AfterResponseEventArgs> OnAfterResponse;

        public ResourceFormat PreferredFormat { get { return Settings.PreferredFormat; } set { Settings.PreferredFormat = value; } }

        public Prefer? PreferredReturn { get { return Settings.PreferredReturn; } set { Settings.PreferredReturn = value; } }

        public int Timeout { get { return Settings.Timeout; } set { Settings.Timeout = value; } }

        public ParserSettings ParserSettings { get { return Settings.ParserSettings; } }

        private class RawHooks : DelegatingHandler
        {
            private readonly HttpClientHandler handler;

            public FhirClient Client;

            public RawHooks() : this(new HttpClientHandler { ClientCertificateOptions = ClientCertificateOption.Manual })
            {
            }

            private RawHooks(HttpClientHandler inner) : base(inner)
            {
                handler = inner;
            }

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                var raw = new RawRequest { Method = request.Method.Method, Address = request.RequestUri, Timeout = Client.Timeout };
                var contentHeaders = new System.Collections.Generic.HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (var h in request.Headers)
                    raw.Headers.Add(h.Key, string.Join(",", h.Value));
                if (request.Content != null)
                    foreach (var h in request.Content.Headers)
                    {
                        contentHeaders.Add(h.Key);
                        raw.Headers.Add(h.Key, string.Join(",", h.Value));
                    }
                byte[] body = request.Content != null ? await request.Content.ReadAsByteArrayAsync().ConfigureAwait(false) : null;
                var before = Client.OnBeforeRequest;
                if (before != null)
                {
                    before(Client, new BeforeRequestEventArgs(raw, body));
                    // What the handlers added or changed goes on the request that is sent.
                    foreach (string key in raw.Headers.AllKeys)
                    {
                        if (contentHeaders.Contains(key))
                            continue;
                        request.Headers.Remove(key);
                        request.Headers.TryAddWithoutValidation(key, raw.Headers[key]);
                    }
                    foreach (X509Certificate cert in raw.ClientCertificates)
                        if (!handler.ClientCertificates.Contains(cert))
                            handler.ClientCertificates.Add(cert);
                }
                using (var timeout = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
                {
                    if (raw.Timeout > 0)
                        timeout.CancelAfter(raw.Timeout);
                    HttpResponseMessage response = await base.SendAsync(request, timeout.Token).ConfigureAwait(false);
                    await response.Content.LoadIntoBufferAsync().ConfigureAwait(false);
                    var after = Client.OnAfterResponse;
                    if (after != null)
                    {
                        var rawResponse = new RawResponse { StatusCode = response.StatusCode };
                        foreach (var h in response.Headers.Concat(response.Content.Headers))
                            rawResponse.Headers.Add(h.Key, string.Join(",", h.Value));
                        after(Client, new AfterResponseEventArgs(rawResponse, await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false)));
                    }
                    return response;
                }
            }
        }
    }

    /// <summary>The outgoing request as the hooks see and change it.</summary>
    public class RawRequest
    {
        public string Method { get; set; }
        public Uri Address { get; set; }
        public WebHeaderCollection Headers { get; } = new WebHeaderCollection();
        public X509CertificateCollection ClientCertificates { get; } = new X509CertificateCollection();
        /// <summary>Milliseconds.</summary>
        public int Timeout { get; set; }
    }

    /// <summary>The response as the hooks see it.</summary>
    public class RawResponse
    {
        public HttpStatusCode StatusCode { get; set; }
        public WebHeaderCollection Headers { get; } = new WebHeaderCollection();
    }

    public class BeforeRequestEventArgs : EventArgs
    {
        public BeforeRequestEventArgs(RawRequest rawRequest, byte[] body)
        {
            RawRequest = rawRequest;
            Body = body;
        }

        public RawRequest RawRequest { get; }
        public byte[] Body { get; }
    }

    public class AfterResponseEventArgs : EventArgs
    {
        public AfterResponseEventArgs(RawResponse rawResponse, byte[] body)
        {
            RawResponse = rawResponse;
            Body = body;
        }

        public RawResponse RawResponse { get; }
        public byte[] Body { get; }
    }
}
