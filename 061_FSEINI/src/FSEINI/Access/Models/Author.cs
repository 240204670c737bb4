using System;

namespace FSEINI.Access.Models
{
    /// <summary>
    /// Object containing Author information
    /// </summary>
    public class Author
    {
        #region local_fields
        /// <summary>
        /// Plain backing fields; the properties add no validation, so any value, including null, is
        /// accepted.
        /// </summary>
        private string fiscalCode;
        private string name;
        private string surname;
        private string telcom;
        private string role;
        private string speciality;
        /// <summary>
        /// Null unless set; the institution is optional from this class's point of view.
        /// </summary>
        private Institution institution;
        #endregion
        #region properties

        /// <summary>
        /// String containing author's tax code
        /// </summary>
        public string FiscalCode { get => fiscalCode; set => fiscalCode = value; }
        /// <summary>
        /// String containing author's name
        /// </summary>
        public string Name { get => name; set => name = value; }

        /// <summary>
        /// String containing author's surname
        /// </summary>
        public string Surname { get => surname; set => surname = value; }

        /// <summary>
        /// String containing author's telecom information
        /// </summary>
        public string Telcom { get => telcom; set => telcom = value; }

        /// <summary>
        /// String containing author's role
        /// </summary>
        public string Role { get => role; set => role = value; }
        /// <summary>
        /// String containing author's speciality
        /// </summary>
        public string Speciality { get => speciality; set => speciality = value; }

        /// <summary>
        /// Institution Object containing author's institution information
        /// </summary>
        public Institution Institution { get => institution; set => institution = value; }

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every field null.
        /// </summary>
        public Author() : base()
        {
            
        }
        #endregion Constructors
    }
}
