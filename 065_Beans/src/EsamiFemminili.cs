/*
 * Gynaecological history of a patient: counts of pregnancies, voluntary terminations and
 * miscarriages, ages at menarche and menopause, and three exam-related values.
 */
using System;

namespace Beans
{
    public class EsamiFemminili
    {
        /// <summary>
        /// The three counts are plain ints starting at 0, so a count that was never recorded cannot
        /// be told apart from zero.
        /// </summary>
        private int numGravidanze;
        public int NumeroGravidanze
        {
            get { return this.numGravidanze; }
            set { this.numGravidanze = value; }
        }
        private int numInterruzioniVolontarieGravidanza;
        public int NumeroInterruzioniVolontarieGravidanza
        {
            get { return this.numInterruzioniVolontarieGravidanza; }
            set { this.numInterruzioniVolontarieGravidanza = value; }
        }
        private int numAborti;
        public int NumeroAborti
        {
            get { return this.numAborti; }
            set { this.numAborti = value; }
        }
        /// <summary>
        /// Ages are kept as text rather than numbers, and they are null until set.
        /// </summary>
        private string etaMenarca;
        public string EtaMenarca
        {
            get { return this.etaMenarca; }
            set { this.etaMenarca = value; }
        }
        private string etaMenopausa;
        public string EtaMenopausa
        {
            get { return this.etaMenopausa; }
            set { this.etaMenopausa = value; }
        }
        /// <summary>
        /// This property and the two below it are private, so only code inside this class can read
        /// or write them.
        /// </summary>
        private bool? isMenopausaChirurgica;
        private bool? IsMenopausaChirurgica
        {
            get { return this.isMenopausaChirurgica; }
            set { this.isMenopausaChirurgica = value; }
        }
        private DateTime? esameSeno;
        private DateTime? EsameSeno
        {
            get { return this.esameSeno; }
            set { this.esameSeno = value; }
        }
        private DateTime? dataEsamePap;
        private DateTime? DataEsamePap
        {
            get { return this.dataEsamePap; }
            set { this.dataEsamePap = value; }
        }
    }
}
