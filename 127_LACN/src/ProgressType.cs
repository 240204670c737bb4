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
        FillData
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
        /// Step and count are fixed at construction; the properties are read-only.
        /// </summary>
        public ProgressArgs(Step step, int count)
        {
            this.step = step;
            this.count = count;
        }
    }
}
