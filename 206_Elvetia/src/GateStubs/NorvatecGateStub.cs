/*
 * Empty gate: all IGate behaviour comes unchanged from GateBase.
 */
using Elvetia.NORVATEC.Gate;

namespace GateStubs
{
    internal class NorvatecGateStub : GateBase, IGate
    {
    }
}
