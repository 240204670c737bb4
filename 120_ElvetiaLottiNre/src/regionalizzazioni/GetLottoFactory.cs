/*
 * Maps a region code to the client that fetches its batches, and adjusts the batch id to send.
 * GetLottiClient sends the SAC regions, Veneto, Evralia and Umbria to GetLottoSAC with different
 * urls and certificates, and Cyvinia and Obdalin to their own classes. It returns null for any
 * other code. GetInfoForLottiRequest separately rewrites the batch id and sets the counter before
 * the request.
 */
using System;
using DAO.Millewin;
using log4net;
using System.Security.Cryptography.X509Certificates;

namespace Elvetia.LottiNre.regionalizzazioni
{
    public static class GetLottoFactory
    {
        /// <summary>
        /// Region codes are three-digit strings compared with ordinal string equality, so "10" does
        /// not match CYVINIA "010".
        /// </summary>
        public const string ABRUZZO = "130";
        public const string BASILICATA = "170";
        public const string EVRALIA = "041";
        public const string CALABRIA = "180";
        public const string GALVEVIA = "150";
        public const string EMILIA_ROMAGNA = "080";
        public const string FRIULI_VENEZIA_GIULIA = "060";
        public const string LAZIO = "120";
        public const string OBDALIN = "070";
        public const string NORNEZA = "030";
        public const string CALSAVIO = "110";
        public const string MOLISE = "140";
        public const string CYVINIA = "010";
        public const string TELBELIA = "160";
        public const string LANVEDOR = "200";
        public const string JALVEBEX = "190";
        public const string TOSCANA = "090";
        public const string TRENTO = "042";
        public const string UMBRIA = "100";
        public const string VALDAOSTA = "020";
        public const string VENETO = "050";

        /// <summary>
        /// Returns null for any region not listed here, for example Norneza "030", so callers
        /// must check. Veneto uses the passed url and certificate only for NRC.
        /// </summary>
        public static IGetLotto GetLottiClient(string region, string url, X509Certificate2 SSLClientCertificate, bool isNRC)
        {
            // Never assigned, so it is only the null result when no branch matches.
            IGetLotto getLottiClient = null;

            // isSac is checked first and calls region.Equals, so region must not be null.
            if (isSac(region))
            {
                return new GetLottoSAC();
            }
            else if (VENETO.Equals(region))
            {
                // Veneto SAC uses the national url. NRC passes the caller's url and certificate,
                // with isNRC true so that the NRC log configuration is loaded.
                if (!isNRC)
                    return new GetLottoSAC();
                else
                    return new GetLottoSAC(url, SSLClientCertificate, true);
            }
            else if ((EVRALIA.Equals(region) || UMBRIA.Equals(region)))
            {
                string sUrl = null;
                // An empty url argument means the region's own mw_gate key is read, while a
                // non-empty one is used as is. If the key is also empty, GetLottoSAC falls back to
                // its national address.
                if(string.IsNullOrEmpty(url))
                {
                    if (EVRALIA.Equals(region))
                    {
                        sUrl = (string)
                       ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(
                       "mw_gate",
                       "EVRALIA_NRE_url",
                       region);
                    }
                    else if (UMBRIA.Equals(region))
                    {
                        sUrl = (string)
                       ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(
                       "mw_gate",
                       "UMBRIA_NRE_url",
                       region);
                    }
                }
                else
                {
                    sUrl = url;
                }
                // No certificate is passed, so for Evralia GetLottoSAC picks one from its own
                // configuration.
                return new GetLottoSAC(sUrl, null);
            }
            else if (CYVINIA.Equals(region))
            {
                return new GetLottoCyvinia();
            }
            else if (OBDALIN.Equals(region))
            {
                return new GetLottoObdalin();
            }
            return getLottiClient;
        }

        /// <summary>
        /// Returns the batch id to send. counter stays 1 unless the id is rewritten. Example:
        /// Umbria with "1" gives "0" and counter 10, and Cyvinia always gives "1".
        /// </summary>
        public static string GetInfoForLottiRequest(string region, string identificativoLotti, bool isNRC, out int counter)
        {
            counter = 1;
            // Cyvinia is checked first, so its id becomes "1" whatever was passed, and counter
            // stays 1.
            if (CYVINIA.Equals(region))
            {
                // Cyvinia has no batch sequence, so whatever id was passed is replaced.
                identificativoLotti = "1";
            }
            else if (identificativoLotti == "1" && UMBRIA.Equals(region))
            {
                // Umbria and Veneto SAC both turn "1" into "0" with counter 10. Any other id
                // passes unchanged; for example Umbria "5" stays "5" with counter 1.
                identificativoLotti = "0";
                counter = 10;
            }
            else if (VENETO.Equals(region) && !isNRC && identificativoLotti == "1") // solo per SAC è previsto zero
            {
                identificativoLotti = "0";
                counter = 10;
            }
            
            return identificativoLotti;
        }

        /// <summary>
        /// The regions served by the parameterless GetLottoSAC at the national url. Veneto, Evralia
        /// and Umbria are handled in separate branches.
        /// </summary>
        private static bool isSac(string region)
        {
            if (region.Equals(VALDAOSTA) ||
                region.Equals(CALSAVIO) ||
                 region.Equals(LAZIO) ||
                  region.Equals(ABRUZZO) ||
                   region.Equals(MOLISE) ||
                    region.Equals(GALVEVIA) ||
                     region.Equals(BASILICATA) ||
                      region.Equals(CALABRIA) ||
                       region.Equals(JALVEBEX))
                return true;
            return false;
        }
    }
}
