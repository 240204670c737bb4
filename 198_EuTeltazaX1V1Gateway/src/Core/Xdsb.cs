/*
 * Defines an author record whose three string lists for institutions, roles and specialties are
 * created empty by the constructor. It also defines Property, a value-and-description pair stored
 * by X1V1MCIAdditionalProperties.
 */
using System;
using System.Collections.Generic;

namespace Eu.Teltaza.X1V1Gateway.Core {
    [Obsolete("Usare la classe XDSbAuthor")]
    public class AuthorIdentifier {
        public string Id;
        public string DomainId;
        public string FamilyName;
        public string GivenName;

        /// <summary>
        /// The lists are created here so callers can add to them at once without a null check.
        /// </summary>
        public AuthorIdentifier () {
            authorInstitution = new System.Collections.Generic.List<string> ();
            authorRole = new System.Collections.Generic.List<string> ();
            authorSpecialty = new System.Collections.Generic.List<string> ();
        }

        public System.Collections.Generic.List<string> authorInstitution;
        public System.Collections.Generic.List<string> authorRole;
        public System.Collections.Generic.List<string> authorSpecialty;
    }
}


namespace Eu.Teltaza.X1V1Gateway {
    /// <summary>
    /// As a struct, a default Property has both fields null, and that is what
    /// X1V1MCIAdditionalProperties.TryGetValue returns for a missing key.
    /// </summary>
    public struct Property {
        public string value;
        public string description;
    }

}
