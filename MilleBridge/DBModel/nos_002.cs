using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table nos_002; property names are its column names.</summary>
    public class nos_002
    {
        public string codice { get; set; }
        public string pa_medi { get; set; }
        public string cod_fam { get; set; }
        public string app_usl { get; set; }
        public DateTime? pa_dscelta { get; set; }
        public DateTime? pa_drevoca { get; set; }
        public string pa_usl { get; set; }
        public string pa_uslcode { get; set; }
        public string pa_usl_pro { get; set; }
        public string pa_ind { get; set; }
        public string pa_cap { get; set; }
        public string pa_cit { get; set; }
        public string pa_cit_codice { get; set; }
        public string pa_pro { get; set; }
        public string pa_tel { get; set; }
        public string tel_cell { get; set; }
        public string email { get; set; }
        public string domi_civico { get; set; }
        public string comu_resid { get; set; }
        public string resid_indi { get; set; }
        public string resid_civico { get; set; }
        public string resid_cap { get; set; }
        public string resid_codice { get; set; }
        public string resid_pro { get; set; }
        public string userid { get; set; }
        public string rowid { get; set; }
        public DateTime? data_open { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }
}
