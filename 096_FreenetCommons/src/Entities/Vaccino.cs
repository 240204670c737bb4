/*
 * Settable data holder with no validation: both dates are nullable, so every property defaults to
 * null until assigned.
 */
using System;

namespace Freenet.Commons.Entities
{
    public class Vaccino
    {
        public DateTime? DataEsecuzione { get; set; }
        public DateTime? DataScadenza { get; set; }
        public string NomeVaccino { get; set; }
        public string NomeFarmaco { get; set; }
        public string Lotto { get; set; }
        public string NomeCategoriaRischioVaccino { get; set; }
        public string BreveNotaVaccino { get; set; }
    }
}
