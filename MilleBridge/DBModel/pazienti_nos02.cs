using System;

namespace MilleBridge.DBModel
{
    /// <summary>A patient row: pazienti joined with its nos_002 record on codice.</summary>
    public class pazienti_nos02
    {
        public string codice { get; set; }
        public string cognome { get; set; }
        public string nome { get; set; }
        public string codice_fiscale { get; set; }
        public string sesso { get; set; }
        public DateTime? nascita { get; set; }
        public string comune_di_nascita { get; set; }
        public string provincia_nascita { get; set; }
        public string pa_convenzione { get; set; }
        public DateTime? decesso { get; set; }
        public string cod_fam { get; set; }
        public string app_usl { get; set; }
        public string pa_medi { get; set; }
        public DateTime? pa_dscelta { get; set; }
        public DateTime? pa_drevoca { get; set; }
        public string pa_usl { get; set; }
        public string pa_uslcode { get; set; }
        public string pa_ind { get; set; }
        public string pa_cap { get; set; }
        public string pa_cit { get; set; }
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
    }
}
