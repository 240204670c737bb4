/*
 * Converts enum values from the MilleCommons beans to and from the short text codes used to store
 * or exchange them, mostly as pairs of static methods, one in each direction. Each forward method
 * switches on the enum and returns its code. Each reverse method switches on the code and returns
 * the enum, often as a nullable. There is no shared state, and the pairs stay consistent only
 * because their switch tables match entry for entry, so a new enum member needs a case in both
 * directions. What unmatched input returns varies by method: a sentinel string, null, an empty
 * string, a default member, or an exception.
 */
namespace Beans
{
    using Eu.Teltaza.MilleCommons.Beans;
    using System;
    using System.Collections.Generic;

    public partial class Utils
    {
        /// <summary>
        /// Gives the one-letter code for a user type. A member with no case here, such as
        /// Sconosciuto, gives the literal "UNKNOWN". StringToTipoUtente maps that back to
        /// Sconosciuto, so the round trip still holds.
        /// </summary>
        public static string TipoUtenteToString(TipoUtente tipoUtente)
        {
            switch (tipoUtente)
            {
                case TipoUtente.MMG:
                    return "X";

                case TipoUtente.PLS:
                    return "C";

                case TipoUtente.Specialista:
                    return "S";

                case TipoUtente.Titolare:
                    return "T";

                case TipoUtente.Infermiere:
                    return "I";
            }
            return "UNKNOWN";
        }

        /// <summary>
        /// Gives the two-letter code for a patient category. Both a null input and a member with no
        /// case give an empty string, so a caller cannot tell them apart from the result.
        /// ConvertTipoAssistito is the reverse, and it turns that empty string back into null.
        /// </summary>
        public static string TipoAssistitoToString(TipoAssistito? tipoassistito)
        {
            if (!tipoassistito.HasValue)
            {
                // A missing category becomes an empty string rather than null, so callers can
                // concatenate or store the result without a null check.
                return string.Empty;
            }
            switch (tipoassistito.Value)
            {
                case TipoAssistito.ApolideSSN:
                    return "AP";

                case TipoAssistito.AssistitiSASNAmbulatoriale:
                    return "NA";

                case TipoAssistito.AssistitiSASNDomiciliare:
                    return "ND";

                case TipoAssistito.ItalianiResEsteroSSN:
                    return "IS";

                case TipoAssistito.ItalianiResEsteroMob:
                    return "IM";

                case TipoAssistito.SASNIstEstereEur:
                    return "NE";

                case TipoAssistito.SASNIstEstereExtraEur:
                    return "NX";

                case TipoAssistito.AssicuratiEuropei:
                    return "UE";

                case TipoAssistito.AssicuratiExtraEuropei:
                    return "EE";

                case TipoAssistito.FamigliaOlimpica:
                    return "FO";

                case TipoAssistito.StranieriTemp:
                    return "ST";

                case TipoAssistito.StranieriTempCaricoMin:
                    return "S1";

                case TipoAssistito.StranieriTempCaricoSSN:
                    return "S2";
            }
            return string.Empty;
        }

        /// <summary>
        /// Reverse of TipoAssistitoToString. Matching is exact and case-sensitive, so "ap" gives
        /// null just as an unknown code does. A null string matches no case and also falls through
        /// to null.
        /// </summary>
        public static TipoAssistito? ConvertTipoAssistito(string codiceAssistito)
        {
            switch (codiceAssistito)
            {
                case "AP":
                    return TipoAssistito.ApolideSSN;

                case "NA":
                    return TipoAssistito.AssistitiSASNAmbulatoriale;

                case "ND":
                    return TipoAssistito.AssistitiSASNDomiciliare;

                case "IS":
                    return TipoAssistito.ItalianiResEsteroSSN;

                case "IM":
                    return TipoAssistito.ItalianiResEsteroMob;

                case "NE":
                    return TipoAssistito.SASNIstEstereEur;

                case "NX":
                    return TipoAssistito.SASNIstEstereExtraEur;

                case "UE":
                    return TipoAssistito.AssicuratiEuropei;

                case "EE":
                    return TipoAssistito.AssicuratiExtraEuropei;

                case "FO":
                    return TipoAssistito.FamigliaOlimpica;

                case "ST":
                    return TipoAssistito.StranieriTemp;

                case "S1":
                    return TipoAssistito.StranieriTempCaricoMin;

                case "S2":
                    return TipoAssistito.StranieriTempCaricoSSN;
            }
            return null;
        }

        /// <summary>
        /// This is the reverse of TipoUtenteToString for the letters X, C, S, T and I. Any other
        /// string, including null, gives Sconosciuto rather than throwing.
        /// </summary>
        public static TipoUtente StringToTipoUtente(string tipoUtente)
        {
            // Matching is case-sensitive, so a lowercase "x" also ends up as Sconosciuto.
            switch (tipoUtente)
            {
                case "X":
                    return TipoUtente.MMG;

                case "C":
                    return TipoUtente.PLS;

                case "S":
                    return TipoUtente.Specialista;

                case "T":
                    return TipoUtente.Titolare;

                case "I":
                    return TipoUtente.Infermiere;
            }
            return TipoUtente.Sconosciuto;
        }

        /// <summary>
        /// Gives the one-letter code for a SOVP entry type. The letters are not the initials of the
        /// member names: Piano is "R", Soggettivita is "N" and Valutazione is "S". StringToSovpType
        /// must keep exactly this table. An unlisted member gives "UNKNOWN", and passing that back
        /// to StringToSovpType throws.
        /// </summary>
        public static string SOVPTypeToString(SOVPType tipoSOVP)
        {
            switch (tipoSOVP)
            {
                case SOVPType.Oggettivita:
                    return "O";

                case SOVPType.Piano:
                    return "R";

                case SOVPType.Soggettivita:
                    return "N";

                case SOVPType.Valutazione:
                    return "S";

                case SOVPType.SeguitoDa:
                    return "A";
            }
            return "UNKNOWN";
        }

        /// <summary>
        /// Reverse of SOVPTypeToString, using case-sensitive exact matching. Unlike most reverse
        /// methods here, it has no fallback value: any other input, including null, empty or
        /// lowercase codes, ends in the exception below.
        /// </summary>
        public static SOVPType StringToSovpType(string tipoSOVP)
        {
            switch (tipoSOVP)
            {
                case "O":
                    return SOVPType.Oggettivita;

                case "R":
                    return SOVPType.Piano;

                case "N":
                    return SOVPType.Soggettivita;

                case "S":
                    return SOVPType.Valutazione;

                case "A":
                    return SOVPType.SeguitoDa;
            }
            // The unmatched code is put into the message. A null argument is formatted as an empty
            // string, so null input still produces a message instead of a second exception.
            throw new Exception(string.Format("Tipo SOVP {0} non riconosciuto", tipoSOVP));
        }

        /// <summary>
        /// Packs a location and a done-by-the-ASL flag into one letter. For InOffice, Domicilio and
        /// Rsa, a false flag gives A, B or C and a true flag gives D, E or F. Altro_esecutore gives
        /// G or H, and NonEseguito gives X. For example, (Domicilio, true) gives "E". A location
        /// member with no case leaves the result as an empty string.
        /// </summary>
        public static string LuogoEsecuzioneVaccinoToString(LuogoEsecuzioneVaccino? luogo, bool? EseguitoInAsl)
        {
            // Both inputs must have a value. A known location with a null flag returns null, not a
            // letter, even for NonEseguito, where the flag would not affect the code.
            if (!luogo.HasValue || !EseguitoInAsl.HasValue)
            {
                return null;
            }
            string codice = "";
            switch (luogo.Value)
            {
                case LuogoEsecuzioneVaccino.InOffice:
                    if (EseguitoInAsl.Value)
                    {
                        codice = "D";
                        break;
                    }
                    codice = "A";
                    break;

                case LuogoEsecuzioneVaccino.Domicilio:
                    if (EseguitoInAsl.Value)
                    {
                        codice = "E";
                        break;
                    }
                    codice = "B";
                    break;

                case LuogoEsecuzioneVaccino.Rsa:
                    if (EseguitoInAsl.Value)
                    {
                        codice = "F";
                        break;
                    }
                    codice = "C";
                    break;

                // NonEseguito ignores the flag, so both true and false give "X". The reverse
                // method always reads "X" back with the flag false.
                case LuogoEsecuzioneVaccino.NonEseguito:
                    codice = "X";
                    break;

                case LuogoEsecuzioneVaccino.Altro_esecutore:
                    if (EseguitoInAsl.HasValue && EseguitoInAsl.Value)
                    {
                        codice = "H";
                        break;
                    }
                    codice = "G";
                    break;
            }
            return codice;
        }

        /// <summary>
        /// Reverse of LuogoEsecuzioneVaccinoToString. It returns the location as Key and the flag
        /// as Value. The input is upper-cased first, so "e" gives (Domicilio, true). Null, empty or
        /// unrecognised input gives (null, false), not (null, null). So the missing flag the
        /// forward method would need to produce null does not come back from this method.
        /// </summary>
        public static KeyValuePair<LuogoEsecuzioneVaccino?, bool?> StringToLuogoEsecuzioneVaccino(string fattoIo)
        {
            LuogoEsecuzioneVaccino? luogo = null;
            // The flag starts as false rather than null. That is why an empty or unmatched code
            // still returns a non-null Value.
            bool? eseguitoInAsl = false;
            if (string.IsNullOrEmpty(fattoIo))
            {
                return new KeyValuePair<LuogoEsecuzioneVaccino?, bool?>(luogo, eseguitoInAsl);
            }
            switch (fattoIo.ToUpper())
            {
                case "A":
                    luogo = LuogoEsecuzioneVaccino.InOffice;
                    eseguitoInAsl = false;
                    break;

                case "B":
                    luogo = LuogoEsecuzioneVaccino.Domicilio;
                    eseguitoInAsl = false;
                    break;

                case "C":
                    luogo = LuogoEsecuzioneVaccino.Rsa;
                    eseguitoInAsl = false;
                    break;

                case "D":
                    luogo = LuogoEsecuzioneVaccino.InOffice;
                    eseguitoInAsl = true;
                    break;

                case "E":
                    luogo = LuogoEsecuzioneVaccino.Domicilio;
                    eseguitoInAsl = true;
                    break;

                case "F":
                    luogo = LuogoEsecuzioneVaccino.Rsa;
                    eseguitoInAsl = true;
                    break;

                case "G":
                    luogo = LuogoEsecuzioneVaccino.Altro_esecutore;
                    eseguitoInAsl = false;
                    break;

                case "H":
                    luogo = LuogoEsecuzioneVaccino.Altro_esecutore;
                    eseguitoInAsl = true;
                    break;

                case "X":
                    luogo = LuogoEsecuzioneVaccino.NonEseguito;
                    eseguitoInAsl = false;
                    break;
            }
            return new KeyValuePair<LuogoEsecuzioneVaccino?, bool?>(luogo, eseguitoInAsl);
        }

        /// <summary>
        /// Gives the one-character code for a therapy duration. Three groups use separate letters:
        /// the Giorni members use G or a digit, the Continuativa members use T, A, B, D, E and F,
        /// and the Esaurimento_Confezioni members use C, H, I, L, M and N. The digits are not the
        /// interval lengths: Giorni_ogni_30 is "3", Giorni_ogni_15 is "5" and Giorni_altro is "1".
        /// A member with no case returns null.
        /// </summary>
        public static string TipoDurataTerapiaToString(TipoDurataTerapia durata)
        {
            string codice = null;
            switch (durata)
            {
                case TipoDurataTerapia.Giorni_tutti:
                    codice = "G";
                    break;

                case TipoDurataTerapia.Giorni_altro:
                    codice = "1";
                    break;

                case TipoDurataTerapia.Giorni_ogni_2:
                    codice = "2";
                    break;

                // A code of "3" stands for the 30-day member, not a 3-day interval. Keep it in
                // step with the "3" case in StringToTipoDurataTerapia.
                case TipoDurataTerapia.Giorni_ogni_30:
                    codice = "3";
                    break;

                case TipoDurataTerapia.Giorni_ogni_15:
                    codice = "5";
                    break;

                case TipoDurataTerapia.Giorni_ogni_7:
                    codice = "7";
                    break;

                case TipoDurataTerapia.Continuativa:
                    codice = "T";
                    break;

                case TipoDurataTerapia.Continuativa_ogni_2:
                    codice = "A";
                    break;

                case TipoDurataTerapia.Continuativa_ogni_7:
                    codice = "B";
                    break;

                case TipoDurataTerapia.Continuativa_ogni_15:
                    codice = "D";
                    break;

                case TipoDurataTerapia.Continuativa_ogni_30:
                    codice = "E";
                    break;

                case TipoDurataTerapia.Continuativa_altro:
                    codice = "F";
                    break;

                case TipoDurataTerapia.Esaurimento_Confezioni:
                    codice = "C";
                    break;

                case TipoDurataTerapia.Esaurimento_Confezioni_ogni_2:
                    codice = "H";
                    break;

                case TipoDurataTerapia.Esaurimento_Confezioni_ogni_7:
                    codice = "I";
                    break;

                case TipoDurataTerapia.Esaurimento_Confezioni_ogni_15:
                    codice = "L";
                    break;

                case TipoDurataTerapia.Esaurimento_Confezioni_ogni_30:
                    codice = "M";
                    break;

                case TipoDurataTerapia.Esaurimento_Confezioni_altro:
                    codice = "N";
                    break;
            }
            return codice;
        }

        /// <summary>
        /// Reverse of TipoDurataTerapiaToString. Null or empty input returns null at once. Other
        /// codes are matched case-sensitively, so "t" or any unlisted character also leaves the
        /// result null.
        /// </summary>
        public static TipoDurataTerapia? StringToTipoDurataTerapia(string tipo_durata)
        {
            if (string.IsNullOrEmpty(tipo_durata))
            {
                return null;
            }
            TipoDurataTerapia? durata = null;
            switch (tipo_durata)
            {
                case "G":
                    durata = TipoDurataTerapia.Giorni_tutti;
                    break;

                case "1":
                    durata = TipoDurataTerapia.Giorni_altro;
                    break;

                case "2":
                    durata = TipoDurataTerapia.Giorni_ogni_2;
                    break;

                case "3":
                    durata = TipoDurataTerapia.Giorni_ogni_30;
                    break;

                case "5":
                    durata = TipoDurataTerapia.Giorni_ogni_15;
                    break;

                case "7":
                    durata = TipoDurataTerapia.Giorni_ogni_7;
                    break;

                case "T":
                    durata = TipoDurataTerapia.Continuativa;
                    break;

                case "A":
                    durata = TipoDurataTerapia.Continuativa_ogni_2;
                    break;

                case "B":
                    durata = TipoDurataTerapia.Continuativa_ogni_7;
                    break;

                case "D":
                    durata = TipoDurataTerapia.Continuativa_ogni_15;
                    break;

                case "E":
                    durata = TipoDurataTerapia.Continuativa_ogni_30;
                    break;

                case "F":
                    durata = TipoDurataTerapia.Continuativa_altro;
                    break;

                case "C":
                    durata = TipoDurataTerapia.Esaurimento_Confezioni;
                    break;

                case "H":
                    durata = TipoDurataTerapia.Esaurimento_Confezioni_ogni_2;
                    break;

                case "I":
                    durata = TipoDurataTerapia.Esaurimento_Confezioni_ogni_7;
                    break;

                case "L":
                    durata = TipoDurataTerapia.Esaurimento_Confezioni_ogni_15;
                    break;

                case "M":
                    durata = TipoDurataTerapia.Esaurimento_Confezioni_ogni_30;
                    break;

                case "N":
                    durata = TipoDurataTerapia.Esaurimento_Confezioni_altro;
                    break;
            }
            return durata;
        }

        /// <summary>
        /// Gives the table code for an attachment type. The codes mix lowercase "d" and "i" with
        /// uppercase "X". Because the reverse overload matches exactly, their case is part of the
        /// code. A member with no case returns null.
        /// </summary>
        public static string ConvertTipoAllegato(TipoAllegato tipo)
        {
            string codice = null;
            switch (tipo)
            {
                case TipoAllegato.Dato:
                    codice = "d";
                    break;

                case TipoAllegato.Immagine:
                    codice = "i";
                    break;

                case TipoAllegato.Blob:
                    codice = "X";
                    break;
            }
            return codice;
        }

        /// <summary>
        /// Reverse of the enum overload above, using exact matching. "D" or "x" give null, as do
        /// null and unknown strings.
        /// </summary>
        public static TipoAllegato? ConvertTipoAllegato(string tabella)
        {
            TipoAllegato? tipo = null;
            switch (tabella)
            {
                case "d":
                    tipo = TipoAllegato.Dato;
                    break;

                case "i":
                    tipo = TipoAllegato.Immagine;
                    break;

                case "X":
                    tipo = TipoAllegato.Blob;
                    break;
            }
            return tipo;
        }

        /// <summary>
        /// Parses a three-letter referral operation type. The input is upper-cased first, so "ter"
        /// gives TER. Null, empty or unknown strings give null.
        /// </summary>
        public static TipoImpegnativa? ConvertTipoImpegnativa(string tipo_operaz)
        {
            if (string.IsNullOrEmpty(tipo_operaz))
            {
                return null;
            }
            TipoImpegnativa? tipo = null;
            switch (tipo_operaz.ToUpper())
            {
                case "ACC":
                    tipo = TipoImpegnativa.ACC;
                    break;

                case "TER":
                    tipo = TipoImpegnativa.TER;
                    break;

                case "RIA":
                    tipo = TipoImpegnativa.RIA;
                    break;
            }
            return tipo;
        }

        /// <summary>
        /// Reverse of the string overload. The code is the member name itself. A null input returns
        /// null immediately, and a member with no case also leaves the result null.
        /// </summary>
        public static string ConvertTipoImpegnativa(TipoImpegnativa? tipo_operaz)
        {
            if (!tipo_operaz.HasValue)
            {
                return null;
            }
            string codice = null;
            if (tipo_operaz.HasValue)
            {
                switch (tipo_operaz.GetValueOrDefault())
                {
                    case TipoImpegnativa.ACC:
                        codice = "ACC";
                        break;

                    case TipoImpegnativa.TER:
                        codice = "TER";
                        break;

                    case TipoImpegnativa.RIA:
                        codice = "RIA";
                        break;
                }
            }
            return codice;
        }

        /// <summary>
        /// Reads a revocation or suspension letter into an affiliation state. Anything not listed,
        /// including null and the empty string, is read as NonRevocato. So a blank field means "not
        /// revoked", and this method never returns null. Matching is case-sensitive.
        /// </summary>
        public static StatoAffiliazione ConvertStatoRevoca(string revoca_o_sosp)
        {
            switch (revoca_o_sosp)
            {
                case "R":
                    return StatoAffiliazione.Revocato;

                case "S":
                    return StatoAffiliazione.Scadenza;

                case "A":
                    return StatoAffiliazione.Altro;

                case "Q":
                    return StatoAffiliazione.Ultraquattordicenne;

                case "T":
                    return StatoAffiliazione.Trasferito;

                case "M":
                    return StatoAffiliazione.Militare;

                case "D":
                    return StatoAffiliazione.Deceduto;
            }
            // This default is what lets NonRevocato round-trip. The forward overload turns
            // NonRevocato into null, and null lands here.
            return StatoAffiliazione.NonRevocato;
        }

        /// <summary>
        /// Reverse of the string overload. NonRevocato, and any other member with no case, returns
        /// null instead of a letter, so a record with no revocation stores no code.
        /// </summary>
        public static string ConvertStatoRevoca(StatoAffiliazione s)
        {
            switch (s)
            {
                case StatoAffiliazione.Scadenza:
                    return "S";

                case StatoAffiliazione.Revocato:
                    return "R";

                case StatoAffiliazione.Altro:
                    return "A";

                case StatoAffiliazione.Ultraquattordicenne:
                    return "Q";

                case StatoAffiliazione.Trasferito:
                    return "T";

                case StatoAffiliazione.Militare:
                    return "M";

                case StatoAffiliazione.Deceduto:
                    return "D";
            }
            return null;
        }

        /// <summary>
        /// Gives the one-letter agreement code. A null input, or a member with no case, returns
        /// null.
        /// </summary>
        public static string ConvertConvenzione(Convenzione? c)
        {
            if (c.HasValue)
            {
                switch (c.GetValueOrDefault())
                {
                    case Convenzione.SSN:
                        return "S";

                    case Convenzione.Speciali:
                        return "E";

                    case Convenzione.Libera_Professione:
                        return "L";

                    case Convenzione.Altro:
                        return "A";
                }
            }
            return null;
        }

        /// <summary>
        /// Reverse of the enum overload, using case-sensitive exact matching. Null, empty,
        /// lowercase or unknown codes give null.
        /// </summary>
        public static Convenzione? ConvertConvenzione(string s)
        {
            switch (s)
            {
                case "S":
                    return Convenzione.SSN;

                case "E":
                    return Convenzione.Speciali;

                case "L":
                    return Convenzione.Libera_Professione;

                case "A":
                    return Convenzione.Altro;
            }
            return null;
        }

        /// <summary>
        /// Looks up a two-letter prefix for a three-digit region code string. Matching is exact, so
        /// the code must keep its leading zeros: "041" gives "CB", but "41" matches nothing.
        /// Unknown codes and null return an empty string rather than null. This method has no
        /// reverse counterpart in this class.
        /// </summary>
        public static string GetPrefissoRegione(string codiceRegione)
        {
            string prefisso = "";
            switch (codiceRegione)
            {
                case "130":
                    prefisso = "IZ";
                    break;

                case "170":
                    prefisso = "NB";
                    break;

                case "041":
                    prefisso = "CB";
                    break;

                case "150":
                    prefisso = "CC";
                    break;

                case "080":
                    prefisso = "IS";
                    break;

                case "060":
                    prefisso = "FV";
                    break;

                case "120":
                    prefisso = "LA";
                    break;

                case "070":
                    prefisso = "IL";
                    break;

                case "030":
                    prefisso = "LS";
                    break;

                case "110":
                    prefisso = "CM";
                    break;

                case "140":
                    prefisso = "CL";
                    break;

                case "010":
                    prefisso = "CP";
                    break;

                case "160":
                    prefisso = "PU";
                    break;

                case "200":
                    prefisso = "SA";
                    break;

                case "190":
                    prefisso = "NS";
                    break;

                case "090":
                    prefisso = "CT";
                    break;

                case "042":
                    prefisso = "IA";
                    break;

                case "100":
                    prefisso = "IU";
                    break;

                case "020":
                    prefisso = "VD";
                    break;

                case "050":
                    prefisso = "CV";
                    break;
            }
            return prefisso;
        }

        /// <summary>
        /// Gives the one-letter associability code. A null input, or a member with no case, leaves
        /// the result null.
        /// </summary>
        public static string ConvertAssociabilita(TipoAssociabilita? tass)
        {
            string codice = null;
            if (tass.HasValue)
            {
                switch (tass.Value)
                {
                    case TipoAssociabilita.Associabile:
                        codice = "A";
                        break;

                    case TipoAssociabilita.UsoInterno:
                        codice = "X";
                        break;

                    case TipoAssociabilita.NonAssociabile:
                        codice = "N";
                        break;

                    case TipoAssociabilita.StampaSingola:
                        codice = "S";
                        break;
                }
            }
            return codice;
        }

        /// <summary>
        /// Reverse of the enum overload. The input is upper-cased with the invariant culture, so
        /// "a" gives Associabile. Null, empty or unknown codes give null.
        /// </summary>
        public static TipoAssociabilita? ConvertAssociabilita(string tass)
        {
            TipoAssociabilita? associabilita = null;
            if (!string.IsNullOrEmpty(tass))
            {
                switch (tass.ToUpperInvariant())
                {
                    case "A":
                        associabilita = TipoAssociabilita.Associabile;
                        break;

                    case "X":
                        associabilita = TipoAssociabilita.UsoInterno;
                        break;

                    case "N":
                        associabilita = TipoAssociabilita.NonAssociabile;
                        break;

                    case "S":
                        associabilita = TipoAssociabilita.StampaSingola;
                        break;
                }
            }
            return associabilita;
        }

        /// <summary>
        /// Gives the privacy consent code. NonRegistrata maps to the empty string, and the other
        /// listed states map to the digits "0" to "6". A member with no case also yields the empty
        /// string, because that is the starting value.
        /// </summary>
        public static string ConvertPrivacySole(PrivacySole sole)
        {
            string codice = string.Empty;
            switch (sole)
            {
                case PrivacySole.NonRegistrata:
                    codice = "";
                    break;

                case PrivacySole.Negato:
                    codice = "0";
                    break;

                case PrivacySole.Revocato:
                    codice = "1";
                    break;

                case PrivacySole.RevocatoConCancellazione:
                    codice = "2";
                    break;

                case PrivacySole.Scaduto:
                    codice = "3";
                    break;

                case PrivacySole.Livello0:
                    codice = "4";
                    break;

                case PrivacySole.Livello1:
                    codice = "5";
                    break;

                case PrivacySole.Livello2:
                    codice = "6";
                    break;
            }
            return codice;
        }

        /// <summary>
        /// Reverse of the enum overload. Null or empty input gives NonRegistrata. A non-empty code
        /// outside "0" to "6", such as "9", gives null. So the result tells a blank field apart
        /// from an unreadable one, and NonRegistrata survives the round trip through "".
        /// </summary>
        public static PrivacySole? ConvertPrivacySole(string sole)
        {
            PrivacySole? privacySole = null;
            if (string.IsNullOrEmpty(sole))
            {
                privacySole = new PrivacySole?(PrivacySole.NonRegistrata);
            }
            // There is no return after the empty check, so the switch also runs for null or "".
            // Neither value matches any case, so NonRegistrata set above is kept.
            switch (sole)
            {
                case "0":
                    privacySole = PrivacySole.Negato;
                    break;

                case "1":
                    privacySole = PrivacySole.Revocato;
                    break;

                case "2":
                    privacySole = PrivacySole.RevocatoConCancellazione;
                    break;

                case "3":
                    privacySole = PrivacySole.Scaduto;
                    break;

                case "4":
                    privacySole = PrivacySole.Livello0;
                    break;

                case "5":
                    privacySole = PrivacySole.Livello1;
                    break;

                case "6":
                    privacySole = PrivacySole.Livello2;
                    break;
            }
            return privacySole;
        }

        /// <summary>
        /// Gives the one-letter cause-of-menopause code. Farmacologica is "R", not its initial. A
        /// member with no case returns null.
        /// </summary>
        public static string CauseMenopausaToString(MenopausaCause menopausa)
        {
            string codice = null;
            switch (menopausa)
            {
                case MenopausaCause.Chirurgica:
                    codice = "C";
                    break;

                case MenopausaCause.Farmacologica:
                    codice = "R";
                    break;

                case MenopausaCause.Fisiologica:
                    codice = "F";
                    break;

                case MenopausaCause.Non_specificato:
                    codice = "N";
                    break;
            }
            return codice;
        }

        /// <summary>
        /// Reverse of CauseMenopausaToString. Null, empty or all-whitespace input returns null.
        /// Other input is upper-cased with the invariant culture but not trimmed, so "c" gives
        /// Chirurgica while " c" matches nothing and gives null.
        /// </summary>
        public static MenopausaCause? StringToCauseMenopausa(string menopausa)
        {
            MenopausaCause? causa = null;
            if (string.IsNullOrWhiteSpace(menopausa))
            {
                return causa;
            }
            switch (menopausa.ToUpperInvariant())
            {
                case "C":
                    causa = MenopausaCause.Chirurgica;
                    break;

                case "R":
                    causa = MenopausaCause.Farmacologica;
                    break;

                case "F":
                    causa = MenopausaCause.Fisiologica;
                    break;

                case "N":
                    causa = MenopausaCause.Non_specificato;
                    break;
            }
            return causa;
        }
    }
}
