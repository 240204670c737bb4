/*
 * SISS gate using GenericProject's sending, printing and queueing unchanged.
 */
namespace Elvetia.NORVATEC.Gate
{
    internal class SISS : GenericProject
    {
    }
}
