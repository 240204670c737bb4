/*
 * Defines an exception carrying a NorvatecFrameworcErrorEnum category, which catch blocks can read
 * through ErrorType, alongside the standard Exception message.
 */
using System;

namespace NorvatecFrameworkBLEngine
{
    public class NorvatecFrameworkEception : Exception
    {
        private NorvatecFrameworcErrorEnum errortype;

        /// <summary>
        /// Passes no message to the base, so Message falls back to Exception's default text.
        /// </summary>
        public NorvatecFrameworkEception(NorvatecFrameworcErrorEnum errortype)
        {
            this.errortype = errortype;
        }

        public NorvatecFrameworkEception(NorvatecFrameworcErrorEnum errortype, string message) : base(message)
        {
            this.errortype = errortype;
        }

        /// <summary>
        /// Read-only; the category is fixed by whichever constructor ran.
        /// </summary>
        public NorvatecFrameworcErrorEnum ErrorType { get => errortype;}
    }
}
