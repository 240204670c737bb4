/*
 * Wraps one settable Token string, with no other members or behaviour.
 */
namespace MyHealthBook.Client.Login
{
    public class TokenResponse
    {
        public string Token { get; set; }
    }
}
