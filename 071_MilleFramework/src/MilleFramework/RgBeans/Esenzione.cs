/*
 * Immutable exemption record: the constructor fills five fields and each is then exposed only
 * through a getter, with nothing checked or trimmed.
 */
using System;
using MilleFramework.Enums;

namespace MilleFramework.RgBeans
{
    public class Esenzione
    {
        string codice;
        TipoEsenzione tipo;
        string numero;
        string nome;
        string codiceICD9;

        public string Codice
        {
            get { return codice; }
        }
        public TipoEsenzione Tipo
        {
            get { return tipo; }
        }
        public string Numero
        {
            get { return numero; }
        }
        public string Nome
        {
            get { return nome; }
        }
        public string CodiceICD9
        {
            get { return codiceICD9; }
        }

        /// <summary>
        /// The empty-string defaults are overwritten by the arguments straight after, so a null
        /// argument is stored as null. tipo is assigned as given, with no check on its value.
        /// </summary>
        public Esenzione(string codice, TipoEsenzione tipo, string numero, string nome, string codice_icd9)
        {

            this.codice = String.Empty;
            this.numero = String.Empty;
            this.nome = String.Empty;
            this.codiceICD9 = String.Empty;

            this.codice = codice;
            this.tipo = tipo;
            this.numero = numero;
            this.codiceICD9 = codice_icd9;
            this.nome = nome;
        }
    }
}
