/*
 * Pairs a Codicefiscale with an Email string in one payload.
 */
namespace MyHealthBook.Web.Api.Dto
{
    public class UserPwdForgotDto
    {
        public string Codicefiscale { get; set; }
        public string Email { get; set; }
    }
}
