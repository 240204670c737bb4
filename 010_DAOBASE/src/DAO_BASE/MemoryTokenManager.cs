using System;
using System.Collections.Generic;
using Elvetia.Millewin.Contract;

namespace DAO_BASE
{
    /// <summary>
    /// Gestore dei token comune ad ogni azienda
    /// </summary>
    public class MemoryTokenManager : ITokenManager
    {
        /// <summary>
        /// Keys are tokenName + "_" + cf, so "a_b" with "c" and "a" with "b_c" share one slot.
        /// Access is not synchronized.
        /// </summary>
        private Dictionary<string, object> tokensMap = new Dictionary<string, object>();

        /// <summary>
        /// Metodo che restituisce un token a partire dal nome e dal codice
        /// fiscale dell'utente
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tokenName">Nome del token</param>
        /// <param name="cf">Codice fiscale dell'utente a cui appartiene il token</param>
        /// <returns></returns>
        public T GetToken<T>(string tokenName, string cf) where T : class
        {
            T tokenTmp = null;
            var tokenNameTmp = tokenName + "_" + cf;
            // A missing key returns null; a stored token of another type throws an
            // InvalidCastException here.
            if (tokensMap.ContainsKey(tokenNameTmp))
                tokenTmp = (T)tokensMap[tokenNameTmp];

            return tokenTmp;
        }

        /// <summary>
        /// Metodo che inserisce un token nei token disponibili
        /// </summary>
        /// <typeparam name="T">Tipo di token</typeparam>
        /// <param name="token">Oggetto token vero e proprio</param>
        /// <param name="tokenName">Nome del token</param>
        /// <param name="cf">Codice fiscale dell'utente a cui appartiene il token</param>
        /// <param name="Expires">Data di scadenza del token</param>
        public bool PutToken<T>(T token, string tokenName, string cf, DateTime Expires) where T : class
        {
            // Expires is not stored or checked; a token stays until replaced or removed.
            var tokenNameTmp = tokenName + "_" + cf;
            // Replacing rather than adding keeps the last token put for the same name and tax
            // code.
            if (tokensMap.ContainsKey(tokenNameTmp))
                tokensMap.Remove(tokenNameTmp);

            tokensMap.Add(tokenNameTmp, token);
            return true;
        }

        /// <summary>
        /// Metodo che cancella un token dal gestore
        /// </summary>
        /// <param name="tokenName">Nome del token</param>
        /// <param name="cf">Codice fiscale dell'utente associato al token</param>
        public bool RemoveToken(string tokenName, string cf)
        {
            var tokenNameTmp = tokenName + "_" + cf;
            if (tokensMap.ContainsKey(tokenNameTmp))
                return tokensMap.Remove(tokenNameTmp);

            // Removing a token that is absent still reports true.
            return true;
        }
    }
}
