/*
 * Wraps a Problema for display, building its text once in the constructor as Icd9, a spaced hyphen
 * and Descrizione, which ToString returns. Later changes to the Problema do not show.
 */
using Beans;

namespace IntegrazioneFENRATRA.Strutture
{
    class StrutturaProblemi
    {
        //***************
        internal Problema problema;
        internal string descrizione;

        //***************
        internal StrutturaProblemi(Problema p)
        {
            this.problema = p;
            descrizione = p.Icd9 + " - " + p.Descrizione;
        }

        //***************
        public override string ToString()
        {
            return descrizione;
        }
    }
}
