/*
 * Extends NotificationDto with an integer Id and a CodiceFiscale string.
 */
namespace MyHealthBook.Web.Api.Dto
{
    public class NotificationDto2 : NotificationDto
    {
        public int Id { get; set; }
        public string CodiceFiscale { get; set; }
    }
}
