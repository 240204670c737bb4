/*
 * Declares an empty UserManager class with no members.
 */
using Beans;

namespace LACN
{
    public class UserManager
    {
    }
}
