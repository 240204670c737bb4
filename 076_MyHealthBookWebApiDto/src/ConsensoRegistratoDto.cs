/*
 * Has the same shape as ConsensoDto, but Detail holds ConsensoRegistratoDetailDto entries. The
 * constructor starts that list empty, so callers can add to it at once.
 */
namespace MyHealthBook.Web.Api.Dto
{
    using System.Collections.Generic;

    public class ConsensoRegistratoDto
    {
        #region Public Properties

        public string Id { get; set; }

        public string Descrizione { get; set; }

        public string Url { get; set; }

        public int Ordine { get; set; }

        public List<ConsensoRegistratoDetailDto> Detail { get; set; }

        #endregion Public Properties

        #region Public Constructors

        public ConsensoRegistratoDto() : base()
        {
            Detail = new List<ConsensoRegistratoDetailDto>();
        }

        #endregion Public Constructors
    }
}
