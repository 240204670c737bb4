/*
 * Carries a Token string and a CfMedico string together in one object.
 */
namespace MyHealthBook.Client.Login
{
    public class AuthorizeRequest
    {
        public string Token { get; set; }
        public string CfMedico { get; set; }
    }
}
