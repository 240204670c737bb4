/*
 * Immutable row for an exemption group entry: six values go in through the constructor and come
 * back out through read-only properties, with cod_esa exposed under the name CodiceEsenzione.
 */
using System;

namespace MilleFramework.RgBeans
{
     public class GruppiEsenzione
    {
        string riga_id;
        string cod_esa;
        string applicabilita;
        string voce;
        string nota;
        int peso;

        public string RigaId
        {
            get { return riga_id; }
        }
        public string CodiceEsenzione
        {
            get { return cod_esa; }
        }
        public string Applicabilita
        {
            get { return applicabilita; }
        }
        public string Voce
        {
            get { return voce; }
        }
        public string Nota
        {
            get { return nota; }
        }
        public int Peso
        {
            get { return peso; }
        }

        /// <summary>
        /// Each string field is emptied and then overwritten by its argument, so null arguments
        /// survive as null. peso is a plain int copied as given, including zero or negative values.
        /// </summary>
        public GruppiEsenzione(string riga_id, string cod_esa, string applicabilita, string voce, string nota, int peso)
        {

            this.riga_id = String.Empty;
            this.cod_esa = String.Empty;
            this.applicabilita = String.Empty;
            this.voce = String.Empty;
            this.nota = String.Empty;

            this.riga_id = riga_id;
            this.cod_esa = cod_esa;
            this.applicabilita = applicabilita;
            this.voce = voce;
            this.nota = nota;
            this.peso = peso;
        }
    }
}
