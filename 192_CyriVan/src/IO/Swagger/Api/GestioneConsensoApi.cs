// Missing from the part: the generated Swagger client of the consent service (GestioneConsensoApi,
// ApiResponse, Configuration), written on RestSharp with the members Sal uses. GetConsent posts the
// VisualizzaConsenso as JSON to <base path>GetConsent with Basic authorization.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IO.Swagger.Client;
using IO.Swagger.Model;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;

namespace IO.Swagger.Client
{
    public class Configuration
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }

    public class ApiResponse<T>
    {
        public ApiResponse(int statusCode, IDictionary<string, string> headers, T data) { StatusCode = statusCode; Headers = headers; Data = data; }
        public int StatusCode { get; }
        public IDictionary<string, string> Headers { get; }
        public T Data { get; }
    }
}

namespace IO.Swagger.Api
{
    public class GestioneConsensoApi : IGestioneConsensoApi
    {
        private readonly string basePath;

        public GestioneConsensoApi(string basePath) { this.basePath = basePath; }

        public Configuration Configuration { get; set; } = new Configuration();
        public ExceptionFactory ExceptionFactory { get; set; }
        public string GetBasePath() { return basePath; }

        public Consenso GetConsent(VisualizzaConsenso body = null) { return GetConsentWithHttpInfo(body).Data; }

        public ApiResponse<Consenso> GetConsentWithHttpInfo(VisualizzaConsenso body = null)
        {
            var options = new RestClientOptions(basePath) { Authenticator = new HttpBasicAuthenticator(Configuration.Username ?? "", Configuration.Password ?? "") };
            using (var client = new RestClient(options))
            {
                var request = new RestRequest("GetConsent", Method.Post);
                request.AddStringBody(JsonConvert.SerializeObject(body), DataFormat.Json);
                RestResponse response = client.Execute(request);
                var error = ExceptionFactory?.Invoke("GetConsent", response);
                if (error != null) throw error;
                if (!response.IsSuccessful) throw new System.Exception("Error calling GetConsent: " + (int)response.StatusCode + " " + response.Content);
                // RestSharp lists a header once per value ("Vary: Accept-Encoding, Origin" comes as two): one entry per name, values joined.
                return new ApiResponse<Consenso>((int)response.StatusCode, (response.Headers ?? new List<HeaderParameter>()).GroupBy(h => h.Name).ToDictionary(g => g.Key, g => string.Join(", ", g.Select(h => h.Value?.ToString()))), JsonConvert.DeserializeObject<Consenso>(response.Content));
            }
        }

        public Task<Consenso> GetConsentAsync(VisualizzaConsenso body = null) { return Task.Run(() => GetConsent(body)); }
        public Task<ApiResponse<Consenso>> GetConsentAsyncWithHttpInfo(VisualizzaConsenso body = null) { return Task.Run(() => GetConsentWithHttpInfo(body)); }
    }
}
