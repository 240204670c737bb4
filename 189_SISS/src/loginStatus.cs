/*
 * Login states reported by the helper, each with a fixed numeric value.
 */
namespace SISS
{
    public enum loginStatus
    {
        error = 0,
        prepared = 1,
        authorizing = 2,
        completed = 3,
        toPrepare = 4,
        unknown = 5,
        pending = 6
    }
}
