using System.Collections.Generic;


namespace Eu.Teltaza.BrisaRex
{
    /// <summary>
    /// A container class to build/manage a list of X1V1MPIPatient objects
    /// </summary>
    public class X1V1MPIPatientList : System.Collections.Generic.List<X1V1MPIPatient>
    {
        /// <summary>
        /// A container class to build/manage a list of X1V1MPIPatient objects
        /// </summary>
        public X1V1MPIPatientList()
            : base()
        {
        }

    }
}
