/*
 * Gathers one patient's record for transfer: identity and contact strings, optional sync and
 * access timestamps, lists of Indirizzo, Permesso, Allergia, Problema, TipoEsenzione, Vaccinazione
 * and TerapiaCronica entries, and the grouped MisuraDto readings. PatientDto2, PatientDto3 and
 * PatientDto4 each extend the one before with one more field.
 */
namespace MyHealthBook.Web.Api.Dto
{
    using System;
    using System.Collections.Generic;

    public class PatientDto
    {
        public int Pazienteid { get; set; }
        public string CodiceFiscale { get; set; }
        public string Cognome { get; set; }
        public string Nome { get; set; }
        public string Sesso { get; set; }
        /// <summary>
        /// Datanascita is a non-nullable DateTime, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime Datanascita { get; set; }
        public string AslAssistenza { get; set; }
        public string AslResidenza { get; set; }
        public string Telefono { get; set; }
        public string Cellulare { get; set; }
        public string EMail { get; set; }

        /// <summary>
        /// These two are nullable, so null can stand for no value, unlike Datanascita.
        /// </summary>
        public DateTime? UltimaSincronizzazione { get; set; }
        public DateTime? UltimoAccesso { get; set; }
        public string Urgenze { get; set; }
        /// <summary>
        /// None of the lists, nor Misure, is created here; each stays null until assigned.
        /// </summary>
        public List<Indirizzo> Indirizzi { get; set; }
        public List<Permesso> Permessi { get; set; }
        public List<Allergia> Allergie { get; set; }
        public List<Problema> Problemi { get; set; }
        public List<TipoEsenzione> Esenzioni { get; set; }
        public List<Vaccinazione> Vaccinazioni { get; set; }
        public List<TerapiaCronica> TerapieCroniche { get; set; }
        public MisuraDto Misure { get; set; }
    }
}
