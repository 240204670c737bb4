using System;
using System.Collections.Generic;

namespace Eu.Teltaza.X1V1Gateway
{
    /// <summary>
    /// Utente di X1V1
    /// </summary>
    [Serializable]
    public class X1V1User
    {
        /// <summary>
        /// Distinguish Name
        /// </summary>
        public string dn;
        
        /// <summary>
        /// Proprietà dell'utente
        /// </summary>
        public X1V1UserProperties Properties;

        /// <summary>
        /// Insieme di ruoli associati all'utente
        /// </summary>
        [Obsolete("Utilizzare la nuova proprietà X1V1Roles")]
        public List<string> Roles;

        /// <summary>
        /// Insieme di ruoli associati all'utente
        /// </summary>
        public List<X1V1Role> X1V1Roles;

        /// <summary>
        /// Costruttore di classe
        /// </summary>
        public X1V1User()
        {
            // Both role lists start empty and are not kept in sync with each other.
            Roles = new List<string>();
            X1V1Roles = new List<X1V1Role>();
            this.Properties = new X1V1UserProperties();
        }
    }

    /// <summary>
    /// Proprietà di un utente
    /// </summary>
    [Serializable]
    public class X1V1UserProperties : Dictionary<string, string>
    {
        public X1V1UserProperties() { }
        protected X1V1UserProperties(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
