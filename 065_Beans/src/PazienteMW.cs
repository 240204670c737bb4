/*
 * Extends Paziente with collections of related records, plus a Medico reference and an external
 * identifier. Each collection is backed by a field initialised to an empty list, so a new instance
 * can be filled with Add calls without null checks. Medico and IdEsterno start null. Each setter
 * replaces the whole list reference, so code holding the old list does not see later additions
 * made to the new one.
 */
using Beans.Interface;
using System.Collections.Generic;

namespace Beans
{
    public class PazienteMW : Paziente
    {
        /// <summary>
        /// The getter returns the live list, not a copy, so Add through Accertamenti changes this
        /// object. Assigning null through the setter makes the getter return null.
        /// </summary>
        private List<Accertamento> _accertamenti = new List<Accertamento>();
        public List<Accertamento> Accertamenti
        {
            get { return _accertamenti; }
            set { _accertamenti = value; }
        }

        private List<Certificato> _certificati = new List<Certificato>();
        public List<Certificato> Certificati
        {
            get { return _certificati; }
            set { _certificati = value; }
        }

        private List<Esenzione> _esenzioni = new List<Esenzione>();
        public List<Esenzione> Esenzioni
        {
            get { return _esenzioni; }
            set { _esenzioni = value; }
        }

        private List<Allergia> _allergie = new List<Allergia>();
        public List<Allergia> Allergie
        {
            get { return _allergie; }
            set { _allergie = value; }
        }

        private List<Intolleranza> _intolleranze = new List<Intolleranza>();
        public List<Intolleranza> Intolleranze
        {
            get { return _intolleranze; }
            set { _intolleranze = value; }
        }

        /// <summary>
        /// Has no initializer, so it is null until set, unlike every list-typed property here.
        /// </summary>
        private User _medico;
        public User Medico
        {
            get { return _medico; }
            set { _medico = value; }
        }

        private List<MisurePressione> _pressioni = new List<MisurePressione>();
        public List<MisurePressione> Pressioni
        {
            get { return _pressioni; }
            set { _pressioni = value; }
        }

        /// <summary>
        /// Exposed as PrestazioniIncentivanti while the field and element type are named _ppip and
        /// PPIP. Binding has to use the property name.
        /// </summary>
        private List<PPIP> _ppip = new List<PPIP>();
        public List<PPIP> PrestazioniIncentivanti
        {
            get { return _ppip; }
            set { _ppip = value; }
        }

        private List<Problema> _problemi = new List<Problema>();
        public List<Problema> Problemi
        {
            get { return _problemi; }
            set { _problemi = value; }
        }

        private List<Terapia> _terapie = new List<Terapia>();
        public List<Terapia> Terapie
        {
            get { return _terapie; }
            set { _terapie = value; }
        }

        private List<Vaccino> _vaccini = new List<Vaccino>();
        public List<Vaccino> Vaccini
        {
            get { return _vaccini; }
            set { _vaccini = value; }
        }

        #region Rilevazioni

        /// <summary>
        /// This region groups the RilevazioniBMI, RilevazioniPeso, RilevazioniAltezza and
        /// RilevazioniGlicemia lists with Visite. Nothing here links RilevazioniBMI to the text Bmi
        /// kept on PDTABase.
        /// </summary>
        private List<BMI> _bmi = new List<BMI>();
        public List<BMI> RilevazioniBMI
        {
            get { return _bmi; }
            set { _bmi = value; }
        }

        private List<Peso> _pesi = new List<Peso>();
        public List<Peso> RilevazioniPeso
        {
            get { return _pesi; }
            set { _pesi = value; }
        }

        private List<Altezza> _altezze = new List<Altezza>();
        public List<Altezza> RilevazioniAltezza
        {
            get { return _altezze; }
            set { _altezze = value; }
        }

        private List<Glicemia> _glicemie = new List<Glicemia>();
        public List<Glicemia> RilevazioniGlicemia
        {
            get { return _glicemie; }
            set { _glicemie = value; }
        }

        private List<Visita> visite = new List<Visita>();
        public List<Visita> Visite
        {
            get
            {
                return visite;
            }
            set
            {
                visite = value;
            }
        }

        #endregion

        /// <summary>
        /// The property is named Descrizioni while its items are SOVP objects. Bind by the property
        /// name.
        /// </summary>
        private List<SOVP> _descrizioni = new List<SOVP>();
        public List<SOVP> Descrizioni
        {
            get { return _descrizioni; }
            set { _descrizioni = value; }
        }

        private List<Impegnativa> _impegnative = new List<Impegnativa>();
        public List<Impegnativa> Impegnative
        {
            get { return _impegnative; }
            set { _impegnative = value; }
        }

        /// <summary>
        /// A plain string, null until assigned, with no format check.
        /// </summary>
        private string idEsterno; 
        public string IdEsterno
        {
            get { return idEsterno; }
            set { idEsterno = value; }
        }

        private List<Allegato> _allegati = new List<Allegato>();
        public List<Allegato> Allegati
        {
            get { return _allegati; }
            set { _allegati = value; }
        }

        List<Consiglio> _consigli = new List<Consiglio>();
        public List<Consiglio> Consigli
        {
            get { return _consigli; }
            set { _consigli = value; }
        }

        List<Richiesta> _richieste = new List<Richiesta>();
        public List<Richiesta> Richieste
        {
            get { return _richieste; }
            set { _richieste = value; }
        }

        /// <summary>
        /// The singular field _piano backs the plural PianiTerapeutici.
        /// </summary>
        List<PianoTerapeutico> _piano = new List<PianoTerapeutico>();
        public List<PianoTerapeutico> PianiTerapeutici
        {
            get { return _piano; }
            set { _piano = value; }
        }

        List<Concessione> _concessioni = new List<Concessione>();
        public List<Concessione> Concessioni
        {
            get { return _concessioni; }
            set { _concessioni = value; }
        }

        List<Registro> _registri = new List<Registro>();
        public List<Registro> Registri
        {
            get { return _registri; }
            set { _registri = value; }
        }

        /// <summary>
        /// The declared type is fully qualified with global::, while the initializer uses the
        /// shorter Schede.SchedaGerontologica. Both must resolve to the same type, since a List of
        /// one element type cannot be assigned to a List of another.
        /// </summary>
        private List<global::Beans.Schede.SchedaGerontologica> schedeGerontologicheGalvevia = new List<Schede.SchedaGerontologica>();

        public List<global::Beans.Schede.SchedaGerontologica> SchedeGerontologicheGalvevia
        {
            get { return schedeGerontologicheGalvevia; }
            set { schedeGerontologicheGalvevia = value; }
        }
    }
}
