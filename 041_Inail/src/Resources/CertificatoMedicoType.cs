namespace Inail.Resources
{
    /// <summary>
    /// Classe di tipo che rappresenta il certificato medico
    /// </summary>
    public class CertificatoMedicoType
    {
        private DatiMedicoType _medico;

        /// <summary>
        /// Dati del medico
        /// </summary>
        public DatiMedicoType Medico
        {
            get => _medico;
            set => _medico = value;
        }

        private DatiCertificatoType _datiCertificato;

        /// <summary>
        /// Dati certificato
        /// </summary>
        public DatiCertificatoType DatiCertificato
        {
            get => _datiCertificato;
            set => _datiCertificato = value;
        }

        private DatoreLavoroType _datoreLavoro;

        /// <summary>
        /// Dati datore di lavoro
        /// </summary>
        public DatoreLavoroType DatoreLavoro
        {
            get => _datoreLavoro;
            set => _datoreLavoro = value;
        }

        private LavoratoreType _lavoratore;

        /// <summary>
        /// Dati del lavoratore
        /// </summary>
        public LavoratoreType Lavoratore
        {
            get => _lavoratore;
            set => _lavoratore = value;
        }

        private EventoType _evento;

        /// <summary>
        /// Dati dell'evento
        /// </summary>
        public EventoType Evento
        {
            get => _evento;
            set => _evento = value;
        }

        /// <summary>
        /// All five parts are created at once so callers can set nested fields without null checks.
        /// </summary>
        public CertificatoMedicoType()
        {
            _medico = new DatiMedicoType();
            _datiCertificato = new DatiCertificatoType();
            _datoreLavoro = new DatoreLavoroType();
            _lavoratore = new LavoratoreType();
            _evento = new EventoType();
        }
    }
}
