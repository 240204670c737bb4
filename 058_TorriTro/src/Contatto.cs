/*
 * Groups a contact's phone number, name, type and use with an IdMwPatient value.
 */
using Beans;

namespace TorriTro
{
    public class Contatto
    {
       internal IdMwPatient IdMw;
        internal string telefono;
        internal string nome;
        internal string tipoContatto;
        internal string use;
    }
}
