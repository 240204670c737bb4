/*
 * A BaseMessage with MessaggioID, text and an optional Document. Its constructor sets TipoRisposta
 * to 1, where AppointmentRequest uses 2.
 */
namespace MyHealthBook.Web.Api.Dto
{
    public class Message : BaseMessage
    {
        #region Public Properties

        public int MessaggioID { get; set; }

        public string Messaggio { get; set; }

        public int TipoRisposta { get; set; }

        public Document Document { get; set; }

        #endregion Public Properties

        #region Public Constructors

        public Message() : base()
        {
            TipoRisposta = 1;
        }

        #endregion Public Constructors
    }
}
