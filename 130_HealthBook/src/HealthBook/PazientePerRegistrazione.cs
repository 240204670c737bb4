/*
 * Pairs a PazienteMW with its list of Permesso entries; both start null and are set only by
 * callers.
 */
using Beans;
using MyHealthBook.Web.Api.Dto;
using System.Collections.Generic;

namespace HealthBook
{
    public class PazientePerRegistrazione
    {
        private PazienteMW _paziente;

        public PazienteMW Paziente
        {
            get { return _paziente; }
            set { _paziente = value; }
        }

        private List<Permesso> _permessi;

        public List<Permesso> Permessi
        {
            get { return _permessi; }
            set { _permessi = value; }
        }
    }
}
