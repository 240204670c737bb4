/*
 * Extends Concessione with a constructor that copies the listed property values from an existing
 * Concessione. It adds NomePpip, which returns the Ppip's Nome, or null when no Ppip is set. Any
 * Concessione property not assigned in the constructor keeps its default in the new object.
 */
using Beans;

namespace GestioneAllegati.Tipi
{
    public class ExtConcessione: Concessione
    {
        public ExtConcessione(Concessione c){
            this.DataAggiornamento = c.DataAggiornamento;
            this.DataAutorizzazione = c.DataAutorizzazione;
            this.DataFineAutorizzazione = c.DataFineAutorizzazione;
            this.Id = c.Id;
            this.IdEsterno = c.IdEsterno;
            this.IdMedico = c.IdMedico;
            this.IdPazienteMw = c.IdPazienteMw;
            this.Note = c.Note;
            this.NumeroAutorizzazione = c.NumeroAutorizzazione;
            this.Ppip = c.Ppip;
            this.Quantita = c.Quantita;


        }
        public string NomePpip { get{
            if (this.Ppip == null)
                return null;
            return this.Ppip.Nome;
        } }
    }
}
