/*
 * Groups a username, a password and a role as three settable strings.
 */
namespace MyHealthBook.Client.Login
{
    public class LoginCredential
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string Role { get; set; }
    }
}
