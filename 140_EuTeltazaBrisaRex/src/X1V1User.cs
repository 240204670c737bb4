using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Eu.Teltaza.BrisaRex
{
    /// <summary>
    /// Classe che rappresenta l'utente che verrà archiviato nel DB
    /// </summary>
    [Serializable]
    public class X1V1User
    {
        /// <summary>
        /// DN della persona/istituzione che rappresenta l'utente
        /// </summary>
        public string dn;

        /// <summary>
        /// Collezione di attributi descrittivi dell'utente
        /// </summary>
        public X1V1UserProperties Properties;

        /// <summary>
        /// Lista di codici di ruolo attribuiti all'utente (obsoleta)
        /// </summary>
        [Obsolete("Utilizzare la nuova proprietà X1V1Roles", false)]
        public List<String> Roles;

        /// <summary>
        /// Lista di codici di ruolo attribuiti all'utente con i relativi nomi descrittivi
        /// </summary>
        public List<DalbenoRole> X1V1Roles;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public X1V1User()
        {
            // Both role lists start out empty and are not kept in step with each other.
            Roles = new List<string>();
            X1V1Roles = new List<DalbenoRole>();
            // Starts with an empty property collection, so callers can add entries without a null
            // check.
            this.Properties = new X1V1UserProperties();
        }
    }

    /// <summary>
    /// Classe contenente gli attributi descrittivi dell'utente
    /// </summary>
    [Serializable]
    public class X1V1UserProperties : Dictionary<string, string>
    {
        public X1V1UserProperties() { }
        protected X1V1UserProperties(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
