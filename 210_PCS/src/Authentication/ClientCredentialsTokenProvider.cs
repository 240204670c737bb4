/*
 * Holds a client id, secret and scope, and gets a token by passing the id and secret to a token
 * client that the constructor creates and initialises once.
 */
namespace Authentication
{
  internal class ClientCredentialsTokenProvider
  {
    private X1V1.X1V1 tokenClient;
    private readonly string clientId;
    private readonly string clientSecret;
    private readonly string scope;

    public string GetClientId()
    {
      return clientId;
    }

    public string GetClientSecret()
    {
      return clientSecret;
    }

    public string GetScope()
    {
      return scope;
    }

    public ClientCredentialsTokenProvider(string clientId, string clientSecret, string scope)
    {
      tokenClient = new X1V1.X1V1();
      this.clientId = clientId;
      this.clientSecret = clientSecret;
      this.scope = scope;
      tokenClient.Init("", "");
    }

    public string GetToken()
    {
      // Scope is not passed here; only the id and secret reach the token client.
      return tokenClient.GetToken(GetClientId(), GetClientSecret());
    }
  }
}
