/*
 * A BaseMessage subtype with request Testo, MINSAN, FARMACO and Confezioni fields, a nullable
 * Accettata with Nota, and a TerapiaId.
 */
using jalmeBex.Web.Api.Dto;

namespace MyHealthBook.Web.Api.Dto
{
    public class PrescriptionRequest : BaseMessage
    {
        public PrescriptionRequest()
        {
            // Sets the new TipoRisposta declared below, which hides the base member; code reading
            // through a BaseMessage reference sees the base member instead.
            TipoRisposta = (int)TipoRisposta_t.PRESCRIZIONE;
        }

        public int RichiestaID { get; set; }
        public string Testo { get; set; }

        /// <summary>
        /// Nullable, so null is a third state besides true and false.
        /// </summary>
        public bool? Accettata { get; set; }
        public string Nota { get; set; }

        public string MINSAN { get; set; }
        public string FARMACO { get; set; }
        public int Confezioni { get; set; }

        public new int TipoRisposta { get; set; }

        public string TerapiaId { get; set; }
    }
}
