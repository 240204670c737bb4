using System;

namespace LACN
{
    /// <summary>
    /// Passaggio effettuato nell'esecuzione sulla DB
    /// </summary>
    public enum Step
    {
        /// <summary>
        /// First member, so default(Step) is Nothing.
        /// </summary>
        Nothing,
        LoadData,
        CreateXml,
        DecodePpip,
        // Steps of the income-exempt patient import (PazientiPerRedditoManager)
        SendRequest,
        ReceivedData,
        SaveData,
        FillData,
        // The same steps as frmEsentiPerReddito (199) names them; Step5 (notices on patients) is raised by nothing here
        Step1 = SendRequest,
        Step2 = ReceivedData,
        Step3 = FillData,
        Step4 = SaveData,
        Step5 = FillData + 1
    }
   
    /// <summary>
    /// Argomento informativo dell'evento di avanzamento
    /// </summary>
    public class ProgressArgs : EventArgs
    {
        private Step step;

        public Step Step
        {
            get { return step; }
        }
        /// <summary>
        /// Oggetti in elaborazione presso il FMG
        /// </summary>
        private int count;

        public int Count
        {
            get { return count; }
        }
        /// <summary>
        /// Patients the Step5 count runs to (read by frmEsentiPerReddito).
        /// </summary>
        public int MaxCount { get; }

        /// <summary>
        /// Step and count are fixed at construction; the properties are read-only.
        /// </summary>
        public ProgressArgs(Step step, int count)
        {
            this.step = step;
            this.count = count;
        }
    }
}
