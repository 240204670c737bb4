/*
 * Holds one row of an Impegnativa, the type stored in its ListaIdDettagli. As in Impegnativa, each
 * setter stores the value and then calls SetModified from AbstractRegister, and the constructor
 * forwards enableRegister to the base class.
 */
using Beans.Beans;

namespace Beans
{
    /// <summary>
    /// Classe con i dati sulle singole righe dell' impegnativa
    /// </summary>
    public class RigaImpegnativa : AbstractRegister
    {
        /// <summary>
        /// Both id strings start as string.Empty rather than null.
        /// </summary>
        private string _id = string.Empty;
        private string _idPrescrizione = string.Empty;
        private int _prescrizioneNumero;
        /// <summary>
        /// Nullable, so a row can leave its package count unset, unlike the non-nullable Confezioni
        /// of Impegnativa.
        /// </summary>
        private int? _numero_confezioni;
        private System.DateTime? _dataAggiornamento;
        public string Id
        {
            get { return _id; }
            set
            {
                _id = value;
                SetModified();
            }
        }

        public string IdPrescrizione
        {
            get { return _idPrescrizione; }
            set
            {
                _idPrescrizione = value;
                SetModified();
            }
        }

        /// <summary>
        /// Defaults to 0 until set, and has no range check.
        /// </summary>
        public int PrescrizioneNumero
        {
            get { return _prescrizioneNumero; }
            set
            {
                _prescrizioneNumero = value;
                SetModified();
            }
        }

        public int? NumeroConfezioni
        {
            get { return _numero_confezioni; }
            set
            {
                _numero_confezioni = value;
                SetModified();
            }
        }

        public System.DateTime? DataAggiornamento
        {
            get { return _dataAggiornamento; }
            set
            {
                _dataAggiornamento = value;
                SetModified();
            }
        }

        /// <summary>
        /// Creo un istanza della classe RigaImpegnativa
        /// </summary>
        /// <param name="enableRegister">Attiva i log delle operazioni sulla classe Register</param>
        public RigaImpegnativa(bool enableRegister = true) : base(enableRegister)
        {
            
        }
    }
}
