/*
 * Extends clsRetMMGPendenza with the assisted person's display name.
 */
using System;

namespace HealthBook
{
    public class Pendenza : HealthBook_check.clsRetMMGPendenza
    {
        private String _nominativo;

        /// <summary>
        /// These attributes label the property in a PropertyGrid under "Dati Utente". ReadOnly
        /// blocks editing there only; the setter still works from code.
        /// </summary>
        [System.ComponentModel.DisplayName("Nominativo")]
        [System.ComponentModel.Description("Nominativo dell'assistito.")]
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Category("Dati Utente")]
        public string Nominativo
        {
            get
            {
                return _nominativo;
            }

            set
            {
                _nominativo = value;
            }
        }

    }
}
