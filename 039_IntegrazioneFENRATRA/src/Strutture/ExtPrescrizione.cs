/*
 * Wraps a Prescrizione so each recipe and each service line can be marked selected or not, then
 * trims the prescription to the marked parts. The copy constructor rebuilds ElencoRicette as
 * ExtPrescrizioneRicettaType items, which in turn wrap their service lines. GetSelected then
 * filters both levels in place and returns the same object.
 */
using IntegrazioneFENRATRA.ServicePrinelin;
using System;
using System.Linq;

namespace IntegrazioneFENRATRA.Strutture
{
    public class ExtPrescrizione : Prescrizione
    {
        ExtPrescrizioneRicettaType[] elencoRicette;

        /// <summary>
        /// Hides the base property; the setter stores one array in both places, so the serializer
        /// sees the Ext items. Assigning through a Prescrizione reference updates only the base
        /// array.
        /// </summary>
        public new ExtPrescrizioneRicettaType[] ElencoRicette 
        { 
            get
            {
                return elencoRicette;
            }
            set
            {
                elencoRicette = value;
                base.ElencoRicette = value;
            }
        }
        
        public ExtPrescrizione() : base()
        { 

        }
        public ExtPrescrizione(Prescrizione presc) : base()
        {
            this.ExtensionData = presc.ExtensionData;
            this.Cancellata = presc.Cancellata;
            this.CodiceFiscale = presc.CodiceFiscale;
            this.CodiceFiscaleMedico = presc.CodiceFiscaleMedico;
            this.Cognome = presc.Cognome;
            this.DataNascita = presc.DataNascita;
            this.DataPrescrizione = presc.DataPrescrizione;
            // A null source list leaves both arrays null, and GetSelected then returns null.
            if(presc.ElencoRicette != null)
            {
                elencoRicette = new ExtPrescrizioneRicettaType[presc.ElencoRicette.Length];
                int i = 0;
                foreach (var item in presc.ElencoRicette)
                {
                    ExtPrescrizioneRicettaType ex = new ExtPrescrizioneRicettaType(item);
                    elencoRicette[i] = ex;
                    i++;
                }
                this.ElencoRicette = elencoRicette;
            }
            this.IdPrescrizione = presc.IdPrescrizione;
            this.LibrettoSanitario = presc.LibrettoSanitario;
            this.Nome = presc.Nome;
            this.Sesso = presc.Sesso;
        }
        /// <summary>
        /// Hides the protected base method by name only: the inherited setters still call the base
        /// version, and a call made through this type does nothing.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            
        }

        /// <summary>
        /// Mutates this object, so unselected parts are lost. Example: three recipes, the second
        /// unselected, the third selected but with both services deselected. The third's list
        /// becomes null, and only the first recipe remains. Returns null when no recipe survives.
        /// </summary>
        public Prescrizione GetSelected()
        {
            if(ElencoRicette != null)
            {
                foreach (ExtPrescrizioneRicettaType item in ElencoRicette)
                {
                    if(item.SelectedPrestazione && item.ElencoPrestazioni != null)
                    {
                        ExtPrestazioneType[] etp = item.ElencoPrestazioni.Where(u => { return u.SelectedPrestazione; }).ToArray();
                        if(etp != null && etp.Count() > 0)
                        {
                            item.ElencoPrestazioni = etp;
                        }
                        else
                        {
                            item.ElencoPrestazioni = null;
                        }
                    }
                }
                ElencoRicette = ElencoRicette.Where( u => { return u.SelectedPrestazione && u.ElencoPrestazioni != null; }).ToArray();
            }
            if (ElencoRicette == null)
            {
                return null;
            }
            if(ElencoRicette.Length == 0)
            {
                return null;
            }
            return this;
        }
    }
}
