// Interface SistNorvatec declares in its base list; missing from the repo and called by nothing
// here, so it has no members.
namespace PridaLix
{
    public interface iNorvatecQC
    {
    }
}
