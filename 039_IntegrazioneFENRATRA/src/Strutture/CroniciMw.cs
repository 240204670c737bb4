/*
 * Groups three views of one chronic patient: the local record as IPazienteBase, the
 * PazienteCronico from the regional service, and a Registro entry. Each is optional and set on its
 * own, and the class does not check that they describe the same person. The identity getters below
 * derive everything from the PazienteCronico alone.
 */
using System;
using System.Runtime.Serialization;
using IntegrazioneFENRATRA.ServicePrinelin;
using Beans;
using Beans.Interface;

namespace IntegrazioneFENRATRA.Strutture
{
    [Serializable]
    public class CroniciMw
    {
        /// <summary>
        /// OptionalField: a binary stream written without this field still deserializes, leaving it
        /// null; the same holds for the two fields below.
        /// </summary>
        [OptionalField]
        private IPazienteBase pazienteMW;
        [OptionalField]
        private PazienteCronico pazientePrinelin;
        [OptionalField]
        private Registro pazienteRegistro;

        [DataMember]
        public IPazienteBase PazienteMW { get => pazienteMW; set => pazienteMW = value; }
        [DataMember]
        public PazienteCronico PazientePrinelin { get => pazientePrinelin; set => pazientePrinelin = value; }
        [DataMember]
        public Registro PazienteRegistro { get => pazienteRegistro; set => pazienteRegistro = value; }

        /// <summary>
        /// Cognome, Nome, CodiceFiscale and LibrettoSanitario read only the regional service
        /// record. They return null when PazientePrinelin is unset, even if PazienteMW is filled.
        /// </summary>
        public string Cognome
        {
            get
            {
                // Checked on every read, so the value follows whichever PazienteCronico is
                // assigned at that moment.
                if (pazientePrinelin == null)
                {
                    return null;
                }
                return pazientePrinelin.Cognome;
            }
        }
        public string Nome
        {
            get
            {
                if (pazientePrinelin == null)
                {
                    return null;
                }
                return pazientePrinelin.Nome;
            }
        }
        public string CodiceFiscale
        {
            get
            {
                if (pazientePrinelin == null)
                {
                    return null;
                }
                return pazientePrinelin.CodiceFiscale;
            }
        }
        public string LibrettoSanitario
        {
            get
            {
                if (pazientePrinelin == null)
                {
                    return null;
                }
                return pazientePrinelin.LibrettoSanitario;
            }
        }
    }
}
