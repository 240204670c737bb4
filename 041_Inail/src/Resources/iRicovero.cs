/*
 * Contract with one method, GetValue, returning a string; implementations decide its content.
 */
namespace Inail.Resources
{
    public interface iRicovero
    {
        string GetValue();
    }
}
