/*
 * Carries a Username with both OldPassword and NewPassword strings together.
 */
namespace MyHealthBook.Web.Api.Dto
{
    public class UsernamePasswordDto
    {
        public string Username { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
    }
}
