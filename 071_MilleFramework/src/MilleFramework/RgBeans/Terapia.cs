/*
 * Immutable record of thirty-two values: one constructor takes them all by position, and every
 * property is a getter over a private field. Most values are kept exactly as passed, including
 * nulls. The only transformation is that dpc and non_sotituibile are cut to their first character.
 * Several property names differ from their field names, so searching by one will not find the
 * other.
 */
using System;

namespace MilleFramework.RgBeans
{
    public class Terapia
    {
        string riga_id;
        string nome;
        /// <summary>
        /// code_ese and sigla_ese are exposed as CodiceEsenzione and SiglaEsenzione.
        /// </summary>
        string code_ese;
        string sigla_ese;
        string codice_minsan;
        string codice_atc;
        string codice_pa;
        string codice_forma;
        /// <summary>
        /// codice_tipo_ricetta and tipo_ricetta are separate fields filled from separate arguments,
        /// and nothing links or compares them.
        /// </summary>
        string codice_tipo_ricetta;
        string codice_prescrivibilita;
        string codice_particolarita;
        /// <summary>
        /// te_tipo_iniziale and te_tipo_finale surface as TipoIniziale and TipoFinale, without the
        /// te_ prefix.
        /// </summary>
        string te_tipo_iniziale;
        string te_tipo_finale;
        /// <summary>
        /// id_problema_mw is read through IdProblema, and codice_icd9 and codice_icd9_sub are read
        /// through CodiceIcd9 and CodiceIcd9sub.
        /// </summary>
        string id_problema_mw;
        string codice_icd9;
        string codice_icd9_sub;
        /// <summary>
        /// resgistro_asl is a bool read back as RegistroAsl, whose spelling differs from the field.
        /// As a value type it is not part of the empty-string reset in the constructor.
        /// </summary>
        bool resgistro_asl;
        string nota_ssn;
        /// <summary>
        /// quantita is an int copied as given, so zero or negative quantities are kept, and it too
        /// skips the empty-string reset.
        /// </summary>
        int quantita;
        /// <summary>
        /// Both prices are strings and are never parsed here, so their format is whatever the
        /// caller supplies and no numeric value is derived from them.
        /// </summary>
        string prezzo_rif_generico;
        string prezzo;
        string tipo_prodotto;
        string codice_tabella_ssn;
        string raggruppa;
        string des_pa;
        string tipo_ricetta;
        /// <summary>
        /// dpc holds the value after the cut made in the constructor, so DPC returns null, an empty
        /// string or a single character.
        /// </summary>
        string dpc;
        string posologia;
        string origine_spesa;
        string fascia;
        string confezione;
        /// <summary>
        /// non_sotituibile is read through NonSostituibile, whose spelling differs from the field
        /// and the constructor parameter. After the constructor's cut it also holds at most one
        /// character.
        /// </summary>
        string non_sotituibile;

        /// <summary>
        /// Each getter returns the stored string directly, and since strings are immutable, callers
        /// cannot change an instance through them.
        /// </summary>
        public string RigaId
        {
            get { return riga_id; }
        }
        public string Nome
        {
            get { return nome; }
        }
        public string CodiceEsenzione
        {
            get { return code_ese; }
        }
        public string SiglaEsenzione
        {
            get { return sigla_ese; }
        }
        public string CodiceMinsan
        {
            get { return codice_minsan; }
        }
        public string CodiceAtc
        {
            get { return codice_atc; }
        }
        public string CodicePa
        {
            get { return codice_pa; }
        }
        public string CodiceForma
        {
            get { return codice_forma; }
        }
        public string CodiceTipoRicetta
        {
            get { return codice_tipo_ricetta; }
        }
        public string CodicePrescrivibilita
        {
            get { return codice_prescrivibilita; }
        }
        public string CodiceParticolarita
        {
            get { return codice_particolarita; }
        }
        public string TipoIniziale
        {
            get { return te_tipo_iniziale; }
        }
        public string TipoFinale
        {
            get { return te_tipo_finale; }
        }
        public string IdProblema
        {
            get { return id_problema_mw; }
        }
        public string CodiceIcd9
        {
            get { return codice_icd9; }
        }
        public string CodiceIcd9sub
        {
            get { return codice_icd9_sub; }
        }
        public bool RegistroAsl
        {
            get { return resgistro_asl; }
        }
        public string NotaSSN
        {
            get { return nota_ssn; }
        }
        public int Quantita
        {
            get { return quantita; }
        }
        public string PrezzoRifGenerico
        {
            get { return prezzo_rif_generico; }
        }
        public string Prezzo
        {
            get { return prezzo; }
        }
        public string TipoProdotto
        {
            get { return tipo_prodotto; }
        }
        public string CodiceTabellaSsn
        {
            get { return codice_tabella_ssn; }
        }
        public string Raggruppa
        {
            get { return raggruppa; }
        }
        public string DesPa
        {
            get { return des_pa; }
        }
        public string TipoRicetta
        {
            get { return tipo_ricetta; }
        }
        public string DPC
        {
            get { return dpc; }
        }
        public string Posologia
        {
            get { return posologia; }
        }
        public string OrigineSpesa
        {
            get { return origine_spesa; }
        }
        public string Fascia
        {
            get { return fascia; }
        }
        public string Confezione
        {
            get { return confezione; }
        }

        public string NonSostituibile
        {
            get { return non_sotituibile; }
        }

        /// <summary>
        /// All thirty-two arguments are positional and thirty of them are strings. Swapping two
        /// neighbouring string arguments compiles and silently stores the values under the wrong
        /// properties, so keep every call matched to this order.
        /// </summary>
        public Terapia(string riga_id
            , string nome
            , string code_ese
            , string sigla_ese
            , string codice_minsan
            , string codice_atc
            , string codice_pa
            , string codice_forma
            , string codice_tipo_ricetta
            , string codice_prescrivibilita
            , string codice_particolarita
            , string te_tipo_iniziale
            , string te_tipo_finale
            , string id_problema_mw
            , string codice_icd9
            , string codice_icd9_sub
            , bool resgistro_asl
            , string nota_ssn
            , int quantita
            , string prezzo_rif_generico
            , string prezzo
            , string tipo_prodotto
            , string codice_tabella_ssn
            , string raggruppa
            , string des_pa
            , string tipo_ricetta
            , string dpc
            , string posologia
            , string origine_spesa
            , string fascia
            , string confezione
            , string non_sotituibile)
        {
            // The thirty string fields are set to empty, and every one is then overwritten below,
            // so the empty defaults never survive and a null argument is stored as null. Only the
            // bool and int fields are assigned once.
            this.riga_id = String.Empty;
            this.nome = String.Empty;
            this.code_ese = String.Empty;
            this.sigla_ese = String.Empty;
            this.codice_minsan = String.Empty;
            this.codice_atc = String.Empty;
            this.codice_pa = String.Empty;
            this.codice_forma = String.Empty;
            this.codice_tipo_ricetta = String.Empty;
            this.codice_prescrivibilita = String.Empty;
            this.codice_particolarita = String.Empty;
            this.te_tipo_iniziale = String.Empty;
            this.te_tipo_finale = String.Empty;
            this.id_problema_mw = String.Empty;
            this.codice_icd9 = String.Empty;
            this.codice_icd9_sub = String.Empty;
            this.nota_ssn = String.Empty;
            this.prezzo_rif_generico = String.Empty;
            this.prezzo = String.Empty;
            this.tipo_prodotto = String.Empty;
            this.codice_tabella_ssn = String.Empty;
            this.raggruppa = String.Empty;
            this.des_pa = String.Empty;
            this.tipo_ricetta = String.Empty;
            this.dpc = String.Empty;
            this.posologia = String.Empty;
            this.origine_spesa = String.Empty;
            this.fascia = String.Empty;
            this.confezione = String.Empty;
            this.non_sotituibile = String.Empty;
            this.riga_id = riga_id;
            this.nome = nome;
            this.code_ese = code_ese;
            this.sigla_ese = sigla_ese;
            this.codice_minsan = codice_minsan;
            this.codice_atc = codice_atc;
            this.codice_pa = codice_pa;
            this.codice_forma = codice_forma;
            this.codice_tipo_ricetta = codice_tipo_ricetta;
            this.codice_prescrivibilita = codice_prescrivibilita;
            this.codice_particolarita = codice_particolarita;
            this.te_tipo_iniziale = te_tipo_iniziale;
            this.te_tipo_finale = te_tipo_finale;
            this.id_problema_mw = id_problema_mw;
            this.codice_icd9 = codice_icd9;
            this.codice_icd9_sub = codice_icd9_sub;
            this.resgistro_asl = resgistro_asl;
            this.nota_ssn = nota_ssn;
            this.quantita = quantita;
            this.prezzo_rif_generico = prezzo_rif_generico;
            this.prezzo = prezzo;
            this.tipo_prodotto = tipo_prodotto;
            this.codice_tabella_ssn = codice_tabella_ssn;
            this.raggruppa = raggruppa;
            this.des_pa = des_pa;
            this.tipo_ricetta = tipo_ricetta;

            // dpc is cut to its first character, so "SI" is stored as "S". Like the last
            // argument, a null dpc is kept as null.
            if (dpc != null && dpc.Length > 1)
                dpc = dpc.Substring(0, 1);
            this.dpc = dpc;
            this.posologia = posologia;
            this.origine_spesa = origine_spesa;
            this.fascia = fascia;
            this.confezione = confezione;
            // non_sotituibile gets the same first-character cut as dpc, so "NO" becomes "N". An
            // empty string or a single character has a Length no greater than 1 and passes through
            // unchanged.
            if (non_sotituibile != null && non_sotituibile.Length > 1)
                non_sotituibile = non_sotituibile.Substring(0, 1);
            this.non_sotituibile = non_sotituibile;
        }

    }
}
