/*
 * Contract with one method, GetPostumi, returning a string; implementations decide its content.
 */
namespace Inail.Resources
{
    public interface iPostumi
    {

        string GetPostumi();

    }
}
