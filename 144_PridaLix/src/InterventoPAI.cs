/*
 * Holds one InterventoPAI record as plain data: five text properties and a list of integers, each
 * backed by a private field with a get/set pair and no validation or logic.
 */
using System;
using System.Collections.Generic;

namespace PridaLix
{
    public class InterventoPAI
    {
        private string categoriaOperatore;

        public string CategoriaOperatore
        {
            get { return categoriaOperatore; }
            set { categoriaOperatore = value; }
        }
        private string tipoFrequenza;

        public string TipoFrequenza
        {
            get { return tipoFrequenza; }
            set { tipoFrequenza = value; }
        }
        private string tipoIntervento;

        public string TipoIntervento
        {
            get { return tipoIntervento; }
            set { tipoIntervento = value; }
        }
        private string identificativoIntervento;

        public string IdentificativoIntervento
        {
            get { return identificativoIntervento; }
            set { identificativoIntervento = value; }
        }
        /// <summary>
        /// NumeroAccessi is kept as a string, so callers must parse it themselves to use it as a
        /// number.
        /// </summary>
        private string numeroAccessi;

        public string NumeroAccessi
        {
            get { return numeroAccessi; }
            set { numeroAccessi = value; }
        }
        private List<int> elencoPrestazioni = new List<int>();

        /// <summary>
        /// The setter replaces the whole list with no null check, so assigning null makes this
        /// getter return null.
        /// </summary>
        public List<int> ElencoPrestazioni
        {
            get { return elencoPrestazioni; }
            set { elencoPrestazioni = value; }
        }
        /// <summary>
        /// Sets every string to String.Empty, so a new instance returns no nulls until a setter is
        /// given one.
        /// </summary>
        public InterventoPAI()
        {
            this.categoriaOperatore = String.Empty;
            this.tipoFrequenza = String.Empty;
            this.tipoIntervento = String.Empty;
            this.identificativoIntervento = String.Empty;
            this.numeroAccessi = String.Empty;
            this.elencoPrestazioni = new List<int>();
        }
    }
}
