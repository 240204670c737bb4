/*
 * Groups ConsensoDetailDto entries under one Id, Descrizione, Url and Ordine. The constructor
 * creates an empty Detail list, so a new object can take entries without a null check.
 */
namespace MyHealthBook.Web.Api.Dto
{
    using System.Collections.Generic;

    public class ConsensoDto
    {
        #region Public Properties

        public string Id { get; set; }

        public string Descrizione { get; set; }

        public string Url { get; set; }

        public int Ordine { get; set; }

        public List<ConsensoDetailDto> Detail { get; set; }

        #endregion Public Properties

        #region Public Constructors

        public ConsensoDto() : base()
        {
            // The public setter can still replace this list, including with null.
            Detail = new List<ConsensoDetailDto>();
        }

        #endregion Public Constructors
    }
}
