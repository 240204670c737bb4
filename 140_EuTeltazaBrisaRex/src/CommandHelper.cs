/*
 * Reads a SELECT-shaped query text and turns its WHERE conditions into a search patient plus a row
 * limit. Parse pulls tokens one at a time through ReadNextToken, which shares a single cursor with
 * it and marks quoted values with a "$" prefix through MarkConstant. Parse checks SELECT and an
 * optional TOP value, then skips everything up to WHERE. It then reads key, separator, value
 * triples joined by AND, handing each value to ParseConstant, ParseInt32, ParseInt64 or ParseDate
 * according to the key. Any malformed or unrecognised part ends in a BrisaRexException rather than
 * a partial result.
 */
namespace Eu.Teltaza.BrisaRex
{
    using System;
    using System.Linq;
    using System.Globalization;

    /// <summary>
    /// Turns a query-style lookup command into patient search criteria. Only the SELECT form is
    /// accepted; every other command, and every malformed one, ends in a BrisaRexException.
    /// </summary>
    internal static class CommandHelper
    {
        /// <summary>
        /// Parses a patient management command. 
        /// </summary>
        /// <param name="command">The command to be parsed.</param>
        /// <param name="patient">A patient built from the parsed command.</param>
        /// <param name="top">How many patients have to be returned (specified by the TOP part in the command)</param>
        /// <returns>The patient management operation type.</returns>
        public static PatientManager_OperationType Parse(string command, out X1V1Patient patient, out int top)
        {
            // The patient starts empty, and only the keys named in the WHERE clause are filled in,
            // so every other criterion keeps whatever a new X1V1Patient holds.
            patient = new X1V1Patient();

            // Used when the command has no TOP clause; an explicit TOP must lie in 1..50, so 50 is
            // also the largest limit accepted.
            top = 50; // the default value

            // ptr is the shared cursor: each ReadNextToken call starts at it and leaves it just
            // past the token returned, so tokens must be read strictly in order.
            int ptr = 0;
            // Tokens come back upper-cased, so "select" and "SELECT" are both accepted here.
            string t = ReadNextToken(command, ref ptr);

            if (t == "SELECT")
            {
                t = ReadNextToken(command, ref ptr);

                // TOP is optional; without it, the token just read is the first of the column list
                // and is skipped by the WHERE search below.
                if (t == "TOP")
                {
                    // reads the TOP value
                    t = ReadNextToken(command, ref ptr);
                    try
                    {
                        // A failed conversion is mapped to -1, so the range check below reports it
                        // with the same message as an out-of-range number. Examples are an empty
                        // token when the command ends after TOP, or a quoted '10' that arrives as
                        // "$10".
                        top = Convert.ToInt32(t);
                    }
                    catch
                    {
                        top = -1;
                    }

                    // Accepts 1 to 50 inclusive: TOP 50 passes, while TOP 0 and TOP 51 both throw.
                    if (top < 1 || top > 50)
                    {
                        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client,
                            $@"L'argomento con il quale è stato chiamato il comando Dalbeno non è valido: deve contenere un numero compreso
tra 1 ed 50 e contenere l'istruzione TOP. In esame: {command}");
                    }
                    t = ReadNextToken(command, ref ptr);
                }

                // Everything between SELECT (or the TOP value) and WHERE, such as column names,
                // "*", FROM and a table name, is read and discarded without checks.
                while (t != string.Empty && t != "WHERE")
                {
                    t = ReadNextToken(command, ref ptr);
                }

                // An empty token means the input ran out before a WHERE keyword appeared.
                if (t == string.Empty)
                {
                    throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client,
                        $@"È stato utilizzato il comando Dalbeno x1v1DammiPaziente in modalità Select con WHERE vuoto o assente: " + command);
                }

                do
                {
                    // Each pass reads one condition as exactly three tokens: key, separator and
                    // value. For "COGNOME = 'ABC'" these are "COGNOME", "=" and "$ABC".
                    t = ReadNextToken(command, ref ptr);

                    string key = t;
                    // Selects how COMUNENASCITA and COMUNERESIDENZA values are read; the empty
                    // value means a plain internal code number.
                    string iddominio = "";
                    string sep_Eq = ReadNextToken(command, ref ptr);
                    string strValue = ReadNextToken(command, ref ptr);

                    // Any separator other than "=" or "*DOMINIO" rejects the whole command,
                    // including an empty separator when the input ends after the key.
                    if (sep_Eq != "=")
                    {
                        if (sep_Eq == "*DOMINIO")
                        {
                            strValue.Replace("*", "");
                        }
                        else
                        {
                            throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client,
                                $@"È stato utilizzato il comando Dalbeno x1v1DammiPaziente in modalità Select con il separatore WHERE non nullo e diverso da = e da *DOMINIO. In esame: {sep_Eq} nel comando {command}");
                        }
                    }
                    // Keys are matched exactly after upper-casing, and an unknown key throws. A
                    // key given twice is accepted, and the later value overwrites the earlier one.
                    switch (key)
                    {
                        case "IDPERSONA":
                            // IDPERSONA must be a bare number: a quoted value arrives with its "$"
                            // prefix and fails the Int64 conversion.
                            patient.IdPersona = ParseInt64(strValue, key, command);
                            break;
                        case "IDMASTER":
                            // Text fields must be quoted, because ParseConstant rejects bare
                            // words. An empty pair of quotes yields an empty string rather than an
                            // error.
                            patient.IdMaster = ParseConstant(strValue, key, command);
                            break;
                        case "IDREGIONALEPERSONA":
                            patient.IdRegionalePersona = ParseConstant(strValue, key, command);
                            break;
                        case "TESSERASANITARIA":
                            patient.TesseraSanitaria = ParseConstant(strValue, key, command);
                            break;
                        case "CODICEFISCALE":
                            patient.CodiceFiscale = ParseConstant(strValue, key, command);
                            break;
                        case "COGNOME":
                            // Names and the residence address are further normalised by
                            // TranslateToLHAFormat, so a value read as O'BRIEN is stored with the
                            // apostrophe turned into a space.
                            patient.Cognome = DataHelper.TranslateToLHAFormat(ParseConstant(strValue, key, command));
                            break;
                        case "NOME":
                            patient.Nome = DataHelper.TranslateToLHAFormat(ParseConstant(strValue, key, command));
                            break;
                        case "SESSO":
                            patient.Sesso = ParseConstant(strValue, key, command);
                            break;
                        case "DATANASCITA":
                            patient.DataNascita = ParseDate(strValue, key, command);
                            break;
                        case "COMUNENASCITA":
                            // With the empty iddominio, the value is taken as a bare Int32 comune
                            // code, unlike the quoted text fields.
                            switch (iddominio)
                            {
                                case "":
                                case "INSIELCODINTERNOCOMUNE":
                                    try
                                    {
                                        patient.ComuneNascita.CodiceInternoComune = ParseInt32(strValue, key, command);
                                    }
                                    catch
                                    {
                                        // Replaces the generic numeric error from ParseInt32 with
                                        // one that names the kind of value expected for this key.
                                        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client,
                                            $@"È stato utilizzato il comando Dalbeno x1v1DammiPaziente, il campo {key} non riconosciuto
(per {key} ci si pùò aspettare un ""Codice interno comune"" o un IdDominio del genere INSIELCODINTERNOCOMUNE). In esame: {key} nel comando {command}");
                                    }
                                    break;
                                default:
                                    throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client,
                                        $@"È stato utilizzato il comando Dalbeno x1v1DammiPaziente con IDDOMINIO sconosciuto {iddominio} per il campo {key} nel comando {command}.");
                            }
                            break;
                        case "COMUNERESIDENZA":
                            switch (iddominio)
                            {
                                case "":
                                case "INSIELCODINTERNOCOMUNE":
                                    try
                                    {
                                        patient.ComuneResidenza.CodiceInternoComune = ParseInt32(strValue, key, command);
                                    }
                                    catch
                                    {
                                        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client,
                                            $@"È stato utilizzato il comando Dalbeno x1v1DammiPaziente, il campo {key} non riconosciuto
(per {key} ci si pùò aspettare un ""Codice interno comune"" o un IdDominio del genere INSIELCODINTERNOCOMUNE). In esame: {key} nel comando {command}");
                                    }
                                    break;
                                default:
                                    throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client,
                                        $@"È stato utilizzato il comando Dalbeno x1v1DammiPaziente con IDDOMINIO sconosciuto {iddominio} per il campo {key} nel comando {command}.");
                            }
                            break;
                        case "INDIRIZZORESIDENZA":
                            patient.IndirizzoResidenza = DataHelper.TranslateToLHAFormat(ParseConstant(strValue, key, command));
                            break;
                        case "CODICETEAM":
                            patient.CodiceTEAM = ParseConstant(strValue, key, command);
                            break;
                        case "CODICESTP":
                            patient.CodiceSTP = ParseConstant(strValue, key, command);
                            break;
                        default:
                            throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client,
                                $@"È stato utilizzato il comando Dalbeno x1v1DammiPaziente con il campo {key} nel comando {command} non riconosciuto");
                    }

                    // After a condition, only AND continues the loop; anything else leaves it and
                    // is checked below.
                    t = ReadNextToken(command, ref ptr);
                } while (t == "AND");

                // An empty token is the only valid ending. A trailing OR, a stray word or any
                // extra token after a value throws here.
                if (t != string.Empty)
                {
                    throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client,
                        $@"È stato utilizzato il comando Dalbeno x1v1DammiPaziente con forma errata (unico limitatore sulla destra \n o spazio).
In esame: {command}");
                }
            }
            else
            {
                // A command that does not start with SELECT is reported with Internal origin,
                // unlike the Client origin of the errors above.
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal,
                    $@"È stato richiamato il InteropCore malformato, non riconosciuto prima che potesse arrivare al gateway {command}");
            }

            // Select is the only value returned; every other outcome is an exception.
            return PatientManager_OperationType.Select;
        }

        // Estrae la prossima parola contenuta in una stringa di comandi Dalbeno
        private static string ReadNextToken(string s, ref int ptr)
        {
            // isParsingAField is set once a token has started, and its first character is at
            // startPtr. isParsingConstant is set inside single quotes, where whitespace, "=", "*"
            // and "," are kept as part of the value.
            bool isParsingAField = false;
            bool isParsingConstant = false;
            int startPtr = -1;

            while (ptr < s.Length)
            {
                switch (s[ptr])
                {
                    // Whitespace ends a bare token and is otherwise skipped. The cursor is left on
                    // the whitespace character, which the next call skips.
                    case ' ':
                    case '\r':
                    case '\n':
                    case '\t':
                        if (isParsingAField && !isParsingConstant)
                        {
                            return MarkConstant(s.Substring(startPtr, ptr - startPtr).ToUpper(), isParsingConstant);
                        }
                        break;

                    case '=':
                    case '*':
                        // When "=" or "*" follows a bare word with no space, as in "NOME='X'", the
                        // word is returned first and the cursor stays on the symbol. The next call
                        // then returns "=" as a token of its own.
                        if (isParsingAField)
                        {
                            if (!isParsingConstant)
                            {
                                return MarkConstant(s.Substring(startPtr, ptr - startPtr).ToUpper(), isParsingConstant);
                            }
                        }
                        else
                        {
                            // Records the position and moves past the character, so the next call
                            // resumes after it.
                            startPtr = ptr++;
                            return MarkConstant(s.Substring(startPtr, 1).ToUpper(), isParsingConstant);
                        }
                        break;

                    // A quote opens a constant. Inside one, a quote either closes it or, when
                    // doubled, stands for one literal quote.
                    case '\'':
                        if (!isParsingAField)
                        {
                            isParsingAField = true;
                            startPtr = ptr;
                        }

                        if (isParsingConstant)
                        {
                            ptr++;
                            // A quote followed by another quote is an escaped quote: nothing is
                            // returned, and the step at the end of the loop moves past the second
                            // one. Any other following character, or the end of input, closes the
                            // constant.
                            if (ptr >= s.Length || s[ptr] != '\'')
                            {
                                // The substring spans both delimiting quotes, which are stripped
                                // before doubled quotes collapse: 'O''BRIEN' becomes O''BRIEN,
                                // then O'BRIEN, and is returned as "$O'BRIEN".
                                string parsedValue = s.Substring(startPtr, ptr - startPtr);
                                parsedValue = parsedValue.Substring(1, parsedValue.Length - 2);
                                parsedValue = parsedValue.Replace("''", "'");
                                return MarkConstant(parsedValue.ToUpper(), isParsingConstant);
                            }
                        }
                        else
                        {
                            isParsingConstant = true;
                        }
                        break;

                    // Outside quotes, a comma is returned as a token of its own and the cursor
                    // moves past it.
                    case ',':
                        if (!isParsingConstant)
                        {
                            ptr++;
                            return ",";
                        }
                        break;

                    default:
                        if (!isParsingAField)
                        {
                            isParsingAField = true;
                            startPtr = ptr;
                        }
                        break;
                }

                ptr++;
            }

            // Input that ends inside quotes, such as "NOME = 'MARIO", is rejected.
            if (isParsingConstant)
            {
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client,
                    $@"È stato utilizzato il comando Dalbeno x1v1DammiPaziente con forma errata (costante diversa da terminata? {s})");
            }
            else if (isParsingAField)
            {
                // A bare token that runs to the end of input is returned without needing a
                // trailing delimiter.
                return MarkConstant(s.Substring(startPtr, ptr - startPtr).ToUpper(), isParsingConstant);
            }
            else
            {
                // An empty string signals that no token remains; Parse relies on this to detect
                // the end of the command.
                return string.Empty;
            }
        }

        private static string MarkConstant(string s, bool prependPrefix)
        {
            // The "$" prefix lets callers tell a quoted value from a bare word with the same text.
            if (prependPrefix)
            {
                return "$" + s;
            }

            return s;
        }

        private static string ParseConstant(string strValue, string key, string command)
        {
            // Accepts "$"-prefixed tokens, which is how quoted values are returned, and removes
            // the prefix: "$ABC" gives "ABC", and "$" gives an empty string.
            if (!string.IsNullOrEmpty(strValue) && strValue.Length >= 1 && strValue.StartsWith("$"))
            {
                return strValue.Substring(1);
            }

            throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client,
                $@"È stato utilizzato il comando Dalbeno x1v1DammiPaziente (campo letterale non stile Dalbeno
 complesso, per il campo {key}, per il comando {command}");
        }

        private static int ParseInt32(string strValue, string key, string command)
        {
            try
            {
                // Any conversion failure, such as an empty token or a value beyond the Int32
                // range, becomes a BrisaRexException naming the key.
                return Convert.ToInt32(strValue);
            }
            catch
            {
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client,
                    $@"È stato utilizzato il comando Dalbeno x1v1DammiPaziente (campo numerico non valido,
per il campo {key} per il comando {command}");
            }
        }

        private static long ParseInt64(string strValue, string key, string command)
        {
            try
            {
                return Convert.ToInt64(strValue);
            }
            catch
            {
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client,
                    $@"È stato utilizzato il comando Dalbeno x1v1DammiPaziente (campo numerico non valido,
per il campo {key} per il comando {command}");
            }
        }

        private static DateTime ParseDate(string strValue, string key, string command)
        {
            try
            {
                // ParseConstant runs inside the try, so an unquoted date is reported with the date
                // message rather than the literal-field one. The value must be eight digits in
                // day, month, year order with no separators. InvariantCulture keeps the result
                // independent of the machine's culture settings.
                return DateTime.ParseExact(ParseConstant(strValue, key, command), "ddMMyyyy", CultureInfo.InvariantCulture);
            }
            catch
            {
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client,
                    $@"È stato utilizzato il comando Dalbeno x1v1DammiPaziente (inclusa stringa data non valida, per il campo {key} per il comando {command}");
            }
        }
    }
}
