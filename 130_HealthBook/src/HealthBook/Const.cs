/*
 * Two string constants for a super user name and password, visible inside the assembly.
 */
namespace HealthBook
{
    class Const
    {
        public const string SUPER_USER = "<SUPER_USER>";
        public const string SUPER_PASSWORD = "<SUPER_PASSWORD>";
    }
}
