/*
 * Read-only record holding nome, cognome, aslDiConvenzione, codiceFiscale and the timbro list of
 * strings. The two constructors differ only in whether that list is created empty or taken from
 * the caller.
 */
using System;
using System.Collections.Generic;

namespace MilleFramework.RgBeans
{
    public class Medico
    {
        string nome;
        string cognome;
        string aslDiConvenzione;
        string codiceFiscale;
        /// <summary>
        /// Timbro exposes this list itself, so callers can add or remove entries even though the
        /// property has no setter.
        /// </summary>
        List<string> timbro;
        public string Nome
        {
            get { return nome; }
        }
        public string Cognome
        {
            get { return cognome; }
        }
        public string AslDiConvenzione
        {
            get { return aslDiConvenzione; }
        }
        public string CodiceFiscale
        {
            get { return codiceFiscale; }
        }
        public List<string> Timbro
        {
            get { return timbro; }
        }
        public Medico(string nome, string cognome, string asl_di_convenzione)
        {
            this.nome = String.Empty;
            this.cognome = String.Empty;
            this.aslDiConvenzione = String.Empty;
            // No constructor takes a value for codiceFiscale, so it always reads as the empty
            // string set here.
            this.codiceFiscale = String.Empty;
            this.nome = nome;
            this.cognome = cognome;
            this.aslDiConvenzione = asl_di_convenzione;
            this.timbro = new List<string>();
        }
        public Medico(string nome, string cognome, string asl_di_convenzione, List<string> timbro)
        {
            this.nome = String.Empty;
            this.cognome = String.Empty;
            this.aslDiConvenzione = String.Empty;
            this.codiceFiscale = String.Empty;
            this.nome = nome;
            this.cognome = cognome;
            this.aslDiConvenzione = asl_di_convenzione;
            // The caller's list is stored by reference, not copied, so later changes on either
            // side are shared, and a null timbro leaves Timbro null.
            this.timbro = timbro;
        }
     }
}
