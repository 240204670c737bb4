/*
 * Has the same fields as ConsensoDetailDto plus DataRegistrazione and Valore. Both added fields
 * are nullable, so each can stay null when no value has been set.
 */
namespace MyHealthBook.Web.Api.Dto
{
    using System;

    public class ConsensoRegistratoDetailDto
    {
        #region Public Properties

        public string Id { get; set; }

        public int Ordine { get; set; }

        public string Label { get; set; }

        public bool DefaultValue { get; set; }

        public bool Obbligatorio { get; set; }

        public DateTime MandatoryDate { get; set; }

        public DateTime? DataRegistrazione { get; set; }

        public bool? Valore { get; set; }

        #endregion Public Properties
    }
}
