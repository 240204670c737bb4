/*
 * Holds a TipoInfoRichiesta value, an accCode and a mostraPerModificaInsert string, all fixed at
 * construction, together with two problem ids kept only in private members. Tipo_Info and
 * Extra_Info are the only members that stay settable afterwards.
 */
using System;
using System.Collections.Generic;
using MilleFramework.Enums;

namespace MilleFramework.RgBeans
{
    public class RichiestaInfo
    {
        /// <summary>
        /// These field initializers run before either constructor body, and each body then resets
        /// the same fields to the same values before assigning the arguments.
        /// </summary>
        TipoInfoRichiesta tipoInfoRichiesta=TipoInfoRichiesta.nil;
        string accCode = String.Empty;
        string id_problema_per_nuovo = String.Empty;
        string id_problema_mw_where = String.Empty;
        string mostraPerModificaInsert = String.Empty;

        TipoInfo tipo_Info;
        /// <summary>
        /// extra_Info has no initializer and no constructor sets it, so Extra_Info returns null
        /// until a caller assigns a list. tipo_Info likewise holds its type's default until set.
        /// </summary>
        List<ExtraInfo> extra_Info;

        public TipoInfoRichiesta TipoInfoRichiesta
        {
            get { return tipoInfoRichiesta; }
        }
        public string AccCode
        {
            get { return accCode; }
        }
        private string IdProblemaPerNuovo
        {
            get { return id_problema_mw_where; }
        }
        private  string IdProblemaMwWhere
        {
            get { return id_problema_mw_where; }
        }
        public string MostraPerModificaInsert
        {
            get { return mostraPerModificaInsert; }
        }

        public TipoInfo Tipo_Info
        {
            get { return tipo_Info;}
            set { tipo_Info = value;}
        }
        public List<ExtraInfo> Extra_Info
        {
            get{return extra_Info;}
            set {extra_Info=value;}
        }

        /// <summary>
        /// Both problem ids are stored from the arguments, but they have no public getter, so code
        /// outside the class cannot read them back.
        /// </summary>
        public RichiestaInfo(TipoInfoRichiesta tipo_di_info, string acc_code, string id_problema_per_nuovo,
            string id_problema_mw_where, string mostra_per_modifica_insert)
        {
            this.tipoInfoRichiesta = TipoInfoRichiesta.nil;
            this.accCode = String.Empty;
            this.id_problema_per_nuovo = String.Empty;
            this.id_problema_mw_where = String.Empty;
            this.mostraPerModificaInsert = String.Empty;
            this.tipoInfoRichiesta = tipo_di_info;
            this.accCode = acc_code;
            this.id_problema_per_nuovo =id_problema_per_nuovo;
            this.id_problema_mw_where =id_problema_mw_where;
            this.mostraPerModificaInsert = mostra_per_modifica_insert;
        }

        /// <summary>
        /// This shorter form leaves both problem ids as empty strings. Only the kind, accCode and
        /// mostraPerModificaInsert come from the caller, nulls included.
        /// </summary>
        public RichiestaInfo(TipoInfoRichiesta tipo_di_info, string acc_code, string mostra_per_modifica_insert)
        {
            this.tipoInfoRichiesta = TipoInfoRichiesta.nil;
            this.accCode = String.Empty;
            this.id_problema_per_nuovo = String.Empty;
            this.id_problema_mw_where = String.Empty;
            this.mostraPerModificaInsert = String.Empty;
            this.tipoInfoRichiesta = tipo_di_info;
            this.accCode = acc_code;
            this.mostraPerModificaInsert = mostra_per_modifica_insert;
         }
    }
}
