/*
 * Defines two data classes. DoctorDto holds CodiceFiscale, names, location, contact and login
 * strings, plus lists of Studio and Permesso. DoctorDto2 inherits all of these and adds a list of
 * OrganizationId values and a TipoUtente string.
 */
namespace MyHealthBook.Web.Api.Dto
{
    using System.Collections.Generic;

    /// <summary>
    /// Classe per la definizione dei dati dei medici.
    /// </summary>
    public class DoctorDto
    {
        #region Public Properties

        public string CodiceFiscale { get; set; }

        public string Nome { get; set; }

        public string Cognome { get; set; }

        public string Cap { get; set; }

        public string Provincia { get; set; }

        public string Asl { get; set; }

        public string Specializzazione { get; set; }

        public string Cellulare { get; set; }

        public string EMAIL { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// This is the only lower-case property name, so serializers that keep member names write
        /// it as studio. Neither list is created in this class, so both start null.
        /// </summary>
        public List<Studio> studio { get; set; }

        public List<Permesso> Permessi { get; set; }

        #endregion Public Properties
    }

    #region Public Classes

    /// <summary>
    /// Classe per la definizione dei dati dei medici.
    /// </summary>
    public class DoctorDto2 : DoctorDto
    {
        /// <summary>
        /// No constructor creates this list, so a new DoctorDto2 has it null until it is set.
        /// </summary>
        public List<string> OrganizationId { get; set; }

        public string TipoUtente { get; set; }
    }

    #endregion Public Classes
}
