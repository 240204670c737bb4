/*
 * Adds a selection flag, read by ExtPrescrizione.GetSelected, to the service's recipe and
 * service-line types. Both flags start true, so a freshly wrapped prescription counts as fully
 * selected until something is unticked. ExtPrescrizioneRicettaType keeps a typed
 * ExtPrestazioneType array beside the base ElencoPrestazioni, and its setter writes both.
 * GetSelected relies on this when it swaps a recipe's services for the selected subset. The copy
 * constructors take each listed property from a service object into a new wrapper and leave the
 * source unchanged.
 */
using IntegrazioneFENRATRA.ServicePrinelin;

namespace IntegrazioneFENRATRA.Strutture
{
    public class ExtPrescrizioneRicettaType : PrescrizioneRicettaType
    {
        bool selectedProduzione = true;
        public bool SelectedPrestazione 
        {
            get
            {
                return selectedProduzione;
            }
            set
            {
                selectedProduzione = value;
            }
        }

        /// <summary>
        /// Private auto-property holding the typed array. It is separate from the base field, and
        /// the two agree only while assignments go through the public ElencoPrestazioni setter.
        /// </summary>
        ExtPrestazioneType[] elencoPrestazioni 
        { 
            get;
            set; 
        }
        public new ExtPrestazioneType[] ElencoPrestazioni
        {
            get
            {
                return elencoPrestazioni;
            }
            set
            {
                elencoPrestazioni = value;
                // Array covariance lets the ExtPrestazioneType[] be stored as the base array, so
                // both properties reference one array. Storing a plain PrestazioneType into it
                // through the base property throws ArrayTypeMismatchException.
                base.ElencoPrestazioni = elencoPrestazioni;
            }
        }

        public ExtPrescrizioneRicettaType() : base()
        {
        }
        public ExtPrescrizioneRicettaType(PrescrizioneRicettaType pt) : base()
        {
            this.ExtensionData = pt.ExtensionData;
            this.BarCode = pt.BarCode;
            this.CampoPriorita = pt.CampoPriorita;
            this.CodiceEsenzione1 = pt.CodiceEsenzione1;
            this.CodiceEsenzione2 = pt.CodiceEsenzione2;
            this.CodiceEsenzioneInvalidita = pt.CodiceEsenzioneInvalidita;
            this.CodiceEsenzioneReddito = pt.CodiceEsenzioneReddito;
            this.CodiceIcd9 = pt.CodiceIcd9;
            // A null source list leaves both arrays null; GetSelected then drops this recipe even
            // when it is selected.
            if (pt.ElencoPrestazioni != null)
            {
                elencoPrestazioni = new ExtPrestazioneType[pt.ElencoPrestazioni.Length];
                int i = 0;
                foreach (var item in pt.ElencoPrestazioni)
                {
                    ExtPrestazioneType ex = new ExtPrestazioneType(item);
                    // The whole array is filled first and handed to the setter once, so the base
                    // property is set only to the fully built array.
                    elencoPrestazioni.SetValue(ex, i);
                    i++;
                }
                this.ElencoPrestazioni = elencoPrestazioni;
            }
            this.FattoreRischio = pt.FattoreRischio;
            this.FlagAltreEsenzioni = pt.FlagAltreEsenzioni;
            this.FlagAltro = pt.FlagAltro;
            this.FlagEsenzionePatologia = pt.FlagEsenzionePatologia;
            this.FlagEsenzioneReddito = pt.FlagEsenzioneReddito;
            this.FlagFuoriRegione = pt.FlagFuoriRegione;
            this.FlagMultiprescrivibile = pt.FlagMultiprescrivibile;
            this.FlagOspedaliera = pt.FlagOspedaliera;
            this.FlagRipetibile = pt.FlagRipetibile;
            this.FlagSuggerita = pt.FlagSuggerita;
            this.FlagUrgenza = pt.FlagUrgenza;
            this.Iup = pt.Iup;
            this.NotaRicetta = pt.NotaRicetta;
            this.Nre = pt.Nre;
            this.NumeroRicetta = pt.NumeroRicetta;
            this.QuesitoDiagnostico = pt.QuesitoDiagnostico;
            this.RicettaElettronica = pt.RicettaElettronica;
            this.TipoAccesso = pt.TipoAccesso;
            this.TipoRicetta = pt.TipoRicetta;
            this.TipologiaRicetta = pt.TipologiaRicetta;
        }
        /// <summary>
        /// Hides the base method by name only; the inherited setters keep calling the base version,
        /// and this one does nothing.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {

        }
    }

    /// <summary>
    /// One service line of a recipe with its own selection flag, default true; GetSelected keeps
    /// only lines whose flag is still true.
    /// </summary>
    public class ExtPrestazioneType : PrescrizioneRicettaType.PrestazioneType
    {
        bool selectedProduzione = true;
        public bool SelectedPrestazione
        {
            get
            {
                return selectedProduzione;
            }
            set
            {
                selectedProduzione = value;
            }
        }

        public ExtPrestazioneType() : base()
        { 
        }
        /// <summary>
        /// Copies each listed property of pt into a new, selected object; pt itself is not
        /// modified.
        /// </summary>
        public ExtPrestazioneType(PrescrizioneRicettaType.PrestazioneType pt) : base()
        {
            this.ExtensionData = pt.ExtensionData;
            this.BrancaSpecialistica = pt.BrancaSpecialistica;
            this.ClasseFarmaco = pt.ClasseFarmaco;
            this.CodiceFarmaco = pt.CodiceFarmaco;
            this.CodiceGruppoEquivalenza = pt.CodiceGruppoEquivalenza;
            this.CodicePrincipioAttivo = pt.CodicePrincipioAttivo;
            this.CodiceSissPrestazione = pt.CodiceSissPrestazione;
            this.DescrizioneFarmaco = pt.DescrizioneFarmaco;
            this.DescrizioneGruppoEquivalenza = pt.DescrizioneGruppoEquivalenza;
            this.DescrizionePrestazione = pt.DescrizionePrestazione;
            this.DescrizionePrincipioAttivo = pt.DescrizionePrincipioAttivo;
            this.MassimaQuantitaPrestazione = pt.MassimaQuantitaPrestazione;
            this.NonSostituibile = pt.NonSostituibile;
            this.NotaCufPrestazione = pt.NotaCufPrestazione;
            this.NotaPrestazione = pt.NotaPrestazione;
            this.NumeroPrestazioneCiclo = pt.NumeroPrestazioneCiclo;
            this.Ordine = pt.Ordine;
            this.PosologiaPrestazione = pt.PosologiaPrestazione;
            this.QuantitaPrestazione = pt.QuantitaPrestazione;
            this.StampaFarmaco = pt.StampaFarmaco;
        }
        /// <summary>
        /// Same as on the recipe type: the inherited setters never call this empty method.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {

        }
    }
}
