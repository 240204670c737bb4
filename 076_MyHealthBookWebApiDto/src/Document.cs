/*
 * Plain record of a document's numeric Id, Descrizione, Filename and Url, used as
 * Message.Document.
 */
using MyHealthBook.Web.Api.Dto;

namespace MyHealthBook.Web.Api.Dto
{
    public class Document
    {
        public int Id { get; set; }

        public string Descrizione { get; set; }

        public string Filename { get; set; }

        public string Url { get; set; }
    }
}
