/*
 * Inherits all gate behaviour from NorvatecGate unchanged; the constructor only calls base.
 */
namespace DefaultGates
{
    class DefaultGate : Elvetia.NORVATEC.Gate.NorvatecGate
    {
        public DefaultGate() : base()
        {
        }


    }
}
