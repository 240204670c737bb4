/*
 * Holds a Message text with a StartDate and EndDate around it.
 */
namespace MyHealthBook.Web.Api.Dto
{
    using System;

    public class NotificationDto
    {
        public string Message { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }
    }
}
