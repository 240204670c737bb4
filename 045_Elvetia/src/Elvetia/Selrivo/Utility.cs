/*
 * Declares an empty class whose only member is a public parameterless constructor.
 */
using Beans;
using Beans.Exceptions;
using Hl7.Fhir.Model;
using Hl7.Fhir.Serialization;

namespace Elvetia.Selrivo
{
    class Utility
    {
        public Utility() { }
    }

  
}
