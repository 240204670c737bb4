/*
 * Has no members, so an instance records nothing except that it is non-null.
 */
namespace WelvaVio
{
    public class Sesso
    {
    }
}
