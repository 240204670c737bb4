/*
 * Reads a received acknowledgement message and turns its detail entries into a server status plus
 * a set of output strings for the Tuscany prescription connection. The method picks single values
 * from the first acknowledgement's detail list, either from a detail's text or from a named
 * dataInfo entry. It then builds error and success text from two groups of details chosen by
 * typeCode. Whether the reply counts as genuine depends only on the booking number and the NRE,
 * and that choice decides whether the extracted values or empty strings are handed back.
 */
using System;
using System.Linq;
using Eu.Teltaza.MilleDemat.ePrescriptionService;
using Eu.Teltaza.MilleCommons.Beans;
using SxNPgvdiMBSHcXqp4Q0;

namespace Eu.Teltaza.MilleDemat
{
    /// <summary>
    /// Questa classe consente di connettersi con il Sistema di Prescrizione Elettronica (SPE) della Regione Toscana.
    /// </summary>
    public partial class DEMAT_TOSCANA : DEMAT_BASE
    {
        /// <summary>
        /// Gestisce la risposta di un acknowledgement.
        /// </summary>
        /// <param name="ack">Il messaggio di acknowledgement.</param>
        /// <param name="response">La risposta.</param>
        /// <param name="outMessage">Messaggio in uscita.</param>
        /// <param name="outBookingNumber">Numero di booking in uscita (opzionale).</param>
        /// <param name="outNre">Numero NRE in uscita (opzionale).</param>
        /// <param name="outPrescriptionCode">Codice di prescrizione in uscita (opzionale).</param>
        /// <param name="outTupDate">Data TUP in uscita (opzionale).</param>
        /// <param name="outTupTo">TUP To in uscita (opzionale).</param>
        /// <param name="outEmail">Email in uscita (opzionale).</param>
        /// <param name="outDematUser">Utente Demat in uscita (opzionale).</param>
        /// <param name="outDematPassword">Password Demat in uscita (opzionale).</param>
        /// <returns>Lo stato della risposta del server.</returns>
        private ServerResponseStatusType ParseResponseMessageElettronico(
            MCCI_IN000002UV01 ack,
            out string response,
            out string outMessage,
            out string outBookingNumber,
            out string outNre,
            out string outPrescriptionCode,
            out string outTupDate,
            out string outTupTo,
            out string outEmail,
            out string outDematUser,
            out string outDematPassword)
        {
            // Starts false and is set once, from the booking number and NRE only; the message
            // loops below never change it.
            bool isGenuine = false;

            string bookingNumber = null;
            string nre = null;
            string prescriptionCode = null;
            string tupDate = null;
            string tupTo = null;
            string email = null;
            string dematUser = null;
            string dematPassword = null;

            string responseErrorMessage = "";
            string responseSuccessMessage = "";

            // The message must carry at least one acknowledgement, since the detail list is read
            // straight from the first one; any further acknowledgements are ignored.
            var acknowledgementDetails = ack.acknowledgement.FirstOrDefault().acknowledgementDetail;

            // Each single-value lookup takes the first detail whose type matches a key, and the
            // null-conditional chain yields null when that detail, its text or its first text item
            // is missing.
            nre = acknowledgementDetails.FirstOrDefault(detail => detail.type.Equals(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(-1380754897)))?.text?.Text?.FirstOrDefault();

            bookingNumber = acknowledgementDetails.FirstOrDefault(detail => detail.type.Equals(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(1155850355)))?.text?.Text?.FirstOrDefault();

            // && binds tighter than ||, so the reply is genuine when the booking number is
            // non-empty, or when the NRE is non-null and starts with the given prefix; for
            // example, an empty booking number with a null NRE gives false.
            isGenuine = !string.IsNullOrEmpty(bookingNumber) || nre != null && nre.StartsWith(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(12644));

            var prescriptionCodeType = acknowledgementDetails.FirstOrDefault(detail => detail.type.Equals(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(1155850371)));
            prescriptionCode = prescriptionCodeType?.text?.Text?.FirstOrDefault();

            var dematPasswordType = acknowledgementDetails.FirstOrDefault(detail => detail.type.Equals(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(-1380752897)));
            dematPassword = dematPasswordType?.text?.Text?.FirstOrDefault();
            // A password of 100 characters or more is handed back as an empty string; a shorter,
            // null or empty value passes through unchanged.
            if (!string.IsNullOrEmpty(dematPassword) && dematPassword.Length >= 100) dematPassword = string.Empty;

            var tupDateType = acknowledgementDetails.FirstOrDefault(detail => detail.type.Equals(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(1155850353)));
            // Here the value comes from a named dataInfo entry rather than the detail text, and
            // Replace removes every occurrence of the given substring; if the entry is absent the
            // result stays null.
            tupDate = tupDateType?.dataInfo?.FirstOrDefault(d => d.Name.Equals(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(-1380752849)))?.Value?.Replace(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(12652), string.Empty);

            var tupToType = acknowledgementDetails.FirstOrDefault(detail => detail.type.Equals(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(-1380752932)));
            tupTo = tupToType?.dataInfo?.FirstOrDefault(d => d.Name.Equals(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(-1380752838)))?.Value?.Replace(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(12686), string.Empty);

            var emailType = acknowledgementDetails.FirstOrDefault(detail => detail.type.Equals(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(-1380752891)));
            // Email and user are taken from their dataInfo entries as they are, with no characters
            // removed.
            email = emailType?.dataInfo?.FirstOrDefault(d => d.Name.Equals(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(-1380752885)))?.Value;

            var dematUserType = acknowledgementDetails.FirstOrDefault(detail => detail.type.Equals(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(-1380752918)));
            dematUser = dematUserType?.dataInfo?.FirstOrDefault(d => d.Name.Equals(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(-1380752898)))?.Value;

            // Collects every detail with this typeCode; each one whose type is outside the five
            // excluded values adds one formatted line built from the type and its index.
            foreach (var item in acknowledgementDetails.ToList().FindAll(detail => detail.typeCode.Equals(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(-1380752937))))
            {
                var type = item.dataInfo.FirstOrDefault(d => d.Name.Equals(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(-1380752881)))?.Value;
                if (!type.Equals(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(8532)) &&
                    !type.Equals(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(12714)) &&
                    !type.Equals(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(12726)) &&
                    !type.Equals(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(12738)) &&
                    !type.Equals(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(12750)))
                {
                    var index = item.dataInfo.FirstOrDefault(d => d.Name.Equals(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(-1380752935)))?.Value;
                    // Lines are appended in the order the details appear, so the error text keeps
                    // the server's ordering.
                    responseErrorMessage += string.Format(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(8544), type, index);
                }
            }

            // The second group uses a different typeCode and a single excluded type; its entries
            // can feed either the error text or the success text.
            foreach (var item in acknowledgementDetails.ToList().FindAll(detail => detail.typeCode.Equals(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(-1380752931))))
            {
                var type = item.dataInfo.FirstOrDefault(d => d.Name.Equals(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(-1380752884)))?.Value;

                if (!type.Equals(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(8566)))
                {
                    var typeDescription = item.dataInfo.FirstOrDefault(d => d.Name.Equals(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(1155850427)))?.Value;
                    var message = item.dataInfo.FirstOrDefault(d => d.Name.Equals(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(1155850418)))?.Value;

                    // The message is lowercased before the comparison, so a match here does not
                    // depend on the case the server used; a match adds an error line, anything
                    // else a success line.
                    if (HHTaZodhlo6obPl6ad1.IkXdl0LbQn(8578).Equals(message.ToLower()))
                    {
                        responseErrorMessage += string.Format(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(8544), type, typeDescription);
                    }
                    else
                    {
                        responseSuccessMessage += string.Format(HHTaZodhlo6obPl6ad1.IkXdl0LbQn(8594), type, typeDescription);
                    }
                }
            }

            if (isGenuine)
            {
                // In the genuine branch each output is passed on as extracted, so any value whose
                // detail was missing is still null here.
                outBookingNumber = bookingNumber;
                outNre = nre;
                outPrescriptionCode = prescriptionCode;
                outTupDate = tupDate;
                outTupTo = tupTo;
                outEmail = email;
                outDematUser = dematUser;
                outDematPassword = dematPassword;

                // SUCCESS needs no error text from either loop; in this branch the collected
                // success text is not returned at all.
                if (string.IsNullOrEmpty(responseErrorMessage))
                {
                    response = "";
                    outMessage = "";

                    return ServerResponseStatusType.SUCCESS;
                }
                else
                {
                    // ERROR_PARTLY still hands back the extracted values, with the same error text
                    // placed in both response and outMessage.
                    response = responseErrorMessage;
                    outMessage = responseErrorMessage;

                    return ServerResponseStatusType.ERROR_PARTLY;
                }
            }
            else
            {
                outBookingNumber = string.Empty;
                outNre = string.Empty;
                outPrescriptionCode = string.Empty;
                outTupDate = string.Empty;
                outTupTo = string.Empty;
                outEmail = string.Empty;
                outDematUser = string.Empty;
                outDematPassword = string.Empty;

                response = responseErrorMessage + responseSuccessMessage;
                outMessage = responseErrorMessage + responseSuccessMessage;
                // When the acknowledgement is not genuine, every output is set to an empty string
                // rather than null, and the caller receives the error text followed by the success
                // messages gathered from the second group of details.
                return ServerResponseStatusType.ERROR_UNKNOWN;
            }
        }
    }
}
