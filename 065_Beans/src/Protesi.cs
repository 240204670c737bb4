/*
 * A prosthesis entry that adds nothing to Problema.
 */
namespace Beans
{
    public class Protesi : Problema
    {
    }
}
