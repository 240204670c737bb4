namespace Eu.Teltaza.BrisaRex
{
    using System;

    /// <summary>
    /// Class that implements a diagnosi of the XTYPE_X1V1_DIAGNOSI type
    /// </summary>
    [Serializable]
    public class Diagnosi
    {
        /// <summary>
        /// The ICD9 diagnosis code.
        /// </summary>
        public String CodiceDiagnosi;

        /// <summary>
        /// The ICD9 diagnosis description.
        /// </summary>
        public String DescrizioneDiagnosi;

        /// <summary>
        /// Constructor
        /// </summary>
        public Diagnosi()
        {
            // Both fields start empty rather than null.
            this.CodiceDiagnosi = String.Empty;
            this.DescrizioneDiagnosi = String.Empty;
        }
    }
}
