/*
 * Flat data object for one entry of ConsensoDto.Detail. It has only settable properties and no
 * logic.
 */
namespace MyHealthBook.Web.Api.Dto
{
    using System;

    public class ConsensoDetailDto
    {
        #region Public Properties

        public string Id { get; set; }

        public int Ordine { get; set; }

        public string Label { get; set; }

        public bool DefaultValue { get; set; }

        public bool Obbligatorio { get; set; }

        public DateTime MandatoryDate { get; set; }

        #endregion Public Properties
    }
}
