/*
 * Holds one Allergia record as a plain data object. It can be created empty and filled through its
 * setters, or filled in one step by the five-argument constructor. ToString gives a short label.
 */
using System;

namespace MyHealthBook.Web.Api.Dto
{
    public class Allergia
    {
        #region Public Constructors

        public Allergia()
        {
        }

        /// <summary>
        /// Argument names differ from the properties they fill: guid goes to ID and nota goes to
        /// Note. No argument is checked, so null strings pass through unchanged.
        /// </summary>
        public Allergia(string guid, DateTime insorgenza, int tipo, string descrizione, string nota)
        {
            ID = guid;
            Insorgenza = insorgenza;
            Tipo = tipo;
            Descrizione = descrizione;
            Note = nota;
        }

        #endregion Public Constructors

        #region Public Properties

        public string ID
        {
            get; set;
        }

        public DateTime Insorgenza
        {
            get; set;
        }

        public int Tipo
        {
            get; set;
        }

        public string Descrizione
        {
            get; set;
        }

        public string Note
        {
            get; set;
        }

        #endregion Public Properties

        #region Public Methods

        public override string ToString()
        {
            // Gives Descrizione, then the numeric Tipo. For example, "X" with Tipo 3 gives "X -
            // 3", and a null Descrizione gives " - 3".
            return $"{Descrizione} - {Tipo}";
        }

        #endregion Public Methods
    }
}
