/*
 * Shapes an assessment record as one flat object: graded items are PradCampo values, each pairing
 * a code, description and score, and yes/no items are plain booleans.
 */
namespace TorriTro
{
    public class PradJson
    {
        /// <summary>
        /// ruolo is the only property with a default, "testo"; booleans start false and PradCampo
        /// fields start null, so an unset yes/no item cannot be told apart from an explicit false.
        /// </summary>
        public string ruolo { get; set; } = "testo";
        public PradCampo autonomia { get; set; }
        public bool ecg { get; set; }
        public PradCampo grado_mob { get; set; }
        public PradCampo dis_cogn { get; set; }
        public PradCampo dis_comp { get; set; }
        public PradCampo sup_soc { get; set; }
        public PradCampo fr_fam { get; set; }
        public PradCampo pat_prev { get; set; }
        public PradCampo pat_conc { get; set; }
        public bool ris_inf { get; set; }
        public bool ris_sang { get; set; }
        public bool telem { get; set; }
        public bool bronco_asp { get; set; }
        public bool proc_ter { get; set; }
        public bool oss_ter { get; set; }
        public bool cat_centr { get; set; }
        public bool vent_ter { get; set; }
        public bool trasf { get; set; }
        public bool tracheos { get; set; }
        public bool contr_dol { get; set; }
        public bool alim_ass { get; set; }
        public bool sonno_veglia { get; set; }
        public bool alim_ent { get; set; }
        public bool ed_terap { get; set; }
        public bool alim_parent { get; set; }
        public bool ulcere_1_2 { get; set; }
        public bool stomia { get; set; }
        public bool preliev_venosi { get; set; }
        public bool elim_urinar_intest { get; set; }
        public bool cure_pall { get; set; }
        public bool ulcere_3_4 { get; set; }
        public bool supp_caregiver { get; set; }
        public bool trat_riabneur { get; set; }
        public bool tratt_riabmot { get; set; }
        public bool tratt_riabmant { get; set; }
        public bool superv_disab { get; set; }
        public bool assIADL { get; set; }
        public bool assADL { get; set; }
        /// <summary>
        /// UCPDOM_PSK is a graded PradCampo item like those near the top, not a yes/no item like
        /// the booleans before it.
        /// </summary>
        public PradCampo UCPDOM_PSK { get; set; }

    }

    public class PradCampo
    {
        public string codice { get; set; }
        public string descrizione { get; set; }
        /// <summary>
        /// punteggio is held as a string, so any arithmetic on a score needs parsing, which can
        /// fail on empty or non-numeric text.
        /// </summary>
        public string punteggio { get; set; }
    }
}
