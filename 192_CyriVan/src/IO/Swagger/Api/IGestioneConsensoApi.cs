using System.Threading.Tasks;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api;

public interface IGestioneConsensoApi : IApiAccessor
{
	Consenso GetConsent(VisualizzaConsenso body = null);

	/// <summary>
	/// Same call as GetConsent, but returns the ApiResponse wrapper rather than only the Consenso.
	/// </summary>
	ApiResponse<Consenso> GetConsentWithHttpInfo(VisualizzaConsenso body = null);

	Task<Consenso> GetConsentAsync(VisualizzaConsenso body = null);

	Task<ApiResponse<Consenso>> GetConsentAsyncWithHttpInfo(VisualizzaConsenso body = null);
}
