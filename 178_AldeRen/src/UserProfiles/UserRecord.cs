/*
 * Plain internal record carrying two strings, both null until assigned.
 */
namespace UserProfiles
{
    internal class UserRecord
    {
        public string FirstValue;
        public string SecondValue;
    }
}
