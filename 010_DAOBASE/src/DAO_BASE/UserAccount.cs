using System;

namespace DAO_BASE
{
    /// <summary>
    /// Represents a User Account object, with information
    /// concerning the profile and log-in credentials.
    /// </summary>
    public class UserAccount
    {
        /// <summary>
        /// Creates a user account object with all required information
        /// </summary>
        /// <param name="firstName">First name of the user</param>
        /// <param name="fiscalCode">Fiscal Code of the user</param>
        /// <param name="lastName">Last name of the user</param>
        /// <param name="password">Password for the account</param>
        /// <param name="username">Username of the account</param>
        public UserAccount(string firstName,
                           string fiscalCode,
                           string lastName,
                           string password,
                           string username)
        {
            // All fields are set once here and are read-only afterwards, which keeps the hash
            // stable while an account sits in a dictionary or set.
            FirstName  = firstName;
            FiscalCode = fiscalCode;
            LastName   = lastName;
            Password   = password;
            Username   = username;
        }

        public string FirstName { get; }

        public string FiscalCode { get; }

        public string LastName { get; }

        public string Password { get; }

        public string Username { get; }

        /// <summary>
        /// Two accounts are equal only when all five fields match with ordinal, case-sensitive
        /// string comparison, so two records differing only in username case are different
        /// accounts.
        /// </summary>
        public override bool Equals(object obj)
        {
            UserAccount account = obj as UserAccount;
            return account != null &&
                   FirstName  == account.FirstName &&
                   FiscalCode == account.FiscalCode &&
                   LastName   == account.LastName &&
                   Password   == account.Password &&
                   Username   == account.Username;
        }

        /// <summary>
        /// Hashes the same five fields that Equals compares, so equal accounts always hash alike;
        /// keep the two lists in step when adding a field.
        /// </summary>
        public override int GetHashCode() =>
            HashCode.Combine(FirstName, FiscalCode, LastName, Password, Username);
    }
}
