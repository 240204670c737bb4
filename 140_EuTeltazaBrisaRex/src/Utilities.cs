/*
 * Internal class holding a private static flag, starting false, and a static Initialize method.
 */
using Eu.Teltaza.X1V1Gateway.DAL;
using System.Security.Cryptography;

namespace Eu.Teltaza.BrisaRex
{
    internal class Utilities
    {
        private static bool initialized = false;

        #region metodi di utilita`

        internal static void Initialize()
        {
        }

        #endregion
    }
}
