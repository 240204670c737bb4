/*
 * Defines BaseMessage, which holds date, reply and status fields shared by its subclasses.
 * AppointmentRequest adds request, appointment and reply-kind fields to it. BMI, FC, FR and
 * Glicemia each extend Measure with their own values.
 */
namespace MyHealthBook.Web.Api.Dto
{
    using System;

    public class AppointmentRequest : BaseMessage
    {
        public int RichiestaID { get; set; }

        public string Testo { get; set; }

        public bool? Accettata { get; set; }

        public string Nota { get; set; }

        public int TipoAppuntamento { get; set; }

        public string Studio { get; set; }

        public DateTime? DataAppuntamento { get; set; }

        public int TipoRisposta { get; set; }

        public AppointmentRequest() : base()
        {
            // A new AppointmentRequest starts with TipoRisposta 2, while Message starts with 1, so
            // the two BaseMessage kinds carry different defaults until a caller sets the value.
            TipoRisposta = 2;
        }
    }

    public class BaseMessage
    {
        public DateTime? DataInserimento { get; set; }

        public DateTime? DataRisposta { get; set; }

        public string Risposta { get; set; }

        public string Stato { get; set; }
    }

    public class BMI : Measure
    {
        public float Peso { get; set; }

        public float Altezza { get; set; }

        /// <summary>
        /// This value is stored as given and is not derived from Peso and Altezza here.
        /// </summary>
        public float IndiceBMI { get; set; }
    }

    public class FC : Measure
    {
        public bool Aritmico { get; set; }

        public float Frequenza { get; set; }
    }

    public class FR : Measure
    {
        public float Valore { get; set; }
    }

    public class Glicemia : Measure
    {
        public float Glucosio { get; set; }
    }
}
