/*
 * Immutable pathology record: the constructor stores an id, a classe, a StatoPatologia state, the
 * ICD9 code and sub-code and a description, and the getters expose them unchanged.
 */
using System;
using MilleFramework.Enums;


namespace MilleFramework.RgBeans
{
    public class Patologia
    {
         string id;
	     string classe;
         StatoPatologia stato;
         string codiceICD9;
         string codiceICD9sub;
         string descrizione;

         public string ID
         {
             get { return id; }
         }
         public string Classe
         {
             get { return classe; }
         }
         public StatoPatologia Stato
         {
             get { return stato; }
         }
         public string CodiceICD9
         {
             get { return codiceICD9; }
         }
         public string CodiceICD9sub
         {
             get { return codiceICD9sub; }
         }
         public string Descrizione
         {
             get { return descrizione; }
         }
        /// <summary>
        /// stato starts at StatoPatologia.presente and the strings at empty, but every one is
        /// overwritten by its argument right after, so nothing here acts as a fallback. Null
        /// strings are stored as null, and any stato value, including one cast from an arbitrary
        /// int, is kept.
        /// </summary>
        public Patologia(string id, string classe, StatoPatologia stato, string codice_icd9, string codice_icd9_sub, string descrizione)
         {
             this.id = String.Empty;
             this.classe = String.Empty;
             this.stato = StatoPatologia.presente;
             this.codiceICD9 = String.Empty;
             this.codiceICD9sub = String.Empty;
             this.descrizione = String.Empty;

             this.id = id;
             this.classe = classe;
             this.stato = stato;
             this.codiceICD9 = codice_icd9;
             this.codiceICD9sub = codice_icd9_sub;
             this.descrizione = descrizione;
         }

     }
}
