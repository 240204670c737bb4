/*
 * Declares an empty public class whose constructor takes no arguments and does nothing.
 */
namespace Eu.Teltaza.MilleCommons.Resources
{
    public class MilleResources
    {
        public MilleResources() { 
        }
    }
}
