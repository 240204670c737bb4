namespace Beans
{
    using Eu.Teltaza.MilleCommons.Beans;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Static converters between the one-to-three-character codes stored in the database and the
    /// enums used by the application. Most pairs round-trip, so a code changed in one direction
    /// must be changed in its reverse.
    /// </summary>
    public partial class Utils
    {
        /// <summary>
        /// An unlisted value returns the literal "UNKNOWN", which StringToTipoUtente then reads as
        /// Sconosciuto.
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
        /// Null in gives an empty string. An unlisted value also gives an empty string, unlike
        /// TipoUtenteToString, which returns "UNKNOWN".
        /// </summary>
        public static string TipoAssistitoToString(TipoAssistito? tipoassistito)
        {
            if (!tipoassistito.HasValue)
            {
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
        /// This is the reverse of TipoAssistitoToString for the same two-character codes. Matching
        /// is case-sensitive, and unknown or null codes give null.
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
        /// The letters do not follow the section names: Piano is "R", Soggettivita is "N" and
        /// Valutazione is "S". Any change here must be mirrored in StringToSovpType, or stored
        /// notes will throw when read back.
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
        /// Unlike most readers here, this one throws on an unknown, null or empty code instead of
        /// returning a default. Callers must guard stored values before calling it.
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
            throw new Exception(string.Format("Tipo SOVP {0} non riconosciuto", tipoSOVP));
        }

        /// <summary>
        /// Returns null unless both the place and the ASL flag are set. Each place except
        /// NonEseguito has two codes, one per flag value: InOffice gives "A" outside the ASL and
        /// "D" inside it. NonEseguito always gives "X" whatever the flag.
        /// StringToLuogoEsecuzioneVaccino reads the same letters back.
        /// </summary>
        public static string LuogoEsecuzioneVaccinoToString(LuogoEsecuzioneVaccino? luogo, bool? EseguitoInAsl)
        {
            if (!luogo.HasValue || !EseguitoInAsl.HasValue)
            {
                return null;
            }
            string str = "";
            switch (luogo.Value)
            {
                case LuogoEsecuzioneVaccino.InOffice:
                    if (EseguitoInAsl.Value)
                    {
                        str = "D";
                        break;
                    }
                    str = "A";
                    break;

                case LuogoEsecuzioneVaccino.Domicilio:
                    if (EseguitoInAsl.Value)
                    {
                        str = "E";
                        break;
                    }
                    str = "B";
                    break;

                case LuogoEsecuzioneVaccino.Rsa:
                    if (EseguitoInAsl.Value)
                    {
                        str = "F";
                        break;
                    }
                    str = "C";
                    break;

                case LuogoEsecuzioneVaccino.NonEseguito:
                    str = "X";
                    break;

                case LuogoEsecuzioneVaccino.Altro_esecutore:
                    if (EseguitoInAsl.HasValue && EseguitoInAsl.Value)
                    {
                        str = "H";
                        break;
                    }
                    str = "G";
                    break;
            }
            return str;
        }

        /// <summary>
        /// This is the reverse of LuogoEsecuzioneVaccinoToString. The key is the place and the
        /// value is the ASL flag. A null or empty code gives a null place with the flag false, not
        /// null, so callers cannot tell "no code" from "not in ASL" by the flag alone. An unknown
        /// letter gives the same null/false pair.
        /// </summary>
        public static KeyValuePair<LuogoEsecuzioneVaccino?, bool?> StringToLuogoEsecuzioneVaccino(string fattoIo)
        {
            LuogoEsecuzioneVaccino? nullable = null;
            bool? nullable2 = false;
            if (string.IsNullOrEmpty(fattoIo))
            {
                return new KeyValuePair<LuogoEsecuzioneVaccino?, bool?>(nullable, nullable2);
            }
            // The match ignores case, so "d" and "D" both give InOffice inside the ASL.
            switch (fattoIo.ToUpper())
            {
                case "A":
                    nullable = LuogoEsecuzioneVaccino.InOffice;
                    nullable2 = false;
                    break;

                case "B":
                    nullable = LuogoEsecuzioneVaccino.Domicilio;
                    nullable2 = false;
                    break;

                case "C":
                    nullable = LuogoEsecuzioneVaccino.Rsa;
                    nullable2 = false;
                    break;

                case "D":
                    nullable = LuogoEsecuzioneVaccino.InOffice;
                    nullable2 = true;
                    break;

                case "E":
                    nullable = LuogoEsecuzioneVaccino.Domicilio;
                    nullable2 = true;
                    break;

                case "F":
                    nullable = LuogoEsecuzioneVaccino.Rsa;
                    nullable2 = true;
                    break;

                case "G":
                    nullable = LuogoEsecuzioneVaccino.Altro_esecutore;
                    nullable2 = false;
                    break;

                case "H":
                    nullable = LuogoEsecuzioneVaccino.Altro_esecutore;
                    nullable2 = true;
                    break;

                case "X":
                    nullable = LuogoEsecuzioneVaccino.NonEseguito;
                    nullable2 = false;
                    break;
            }
            return new KeyValuePair<LuogoEsecuzioneVaccino?, bool?>(nullable, nullable2);
        }

        /// <summary>
        /// Each duration maps to one code, and StringToTipoDurataTerapia maps them back one to one.
        /// The digit codes do not equal the interval: Giorni_ogni_30 is "3" and Giorni_ogni_15 is
        /// "5", while Giorni_ogni_2 and Giorni_ogni_7 are "2" and "7". A value with no case returns
        /// null.
        /// </summary>
        public static string TipoDurataTerapiaToString(TipoDurataTerapia durata)
        {
            string str = null;
            switch (durata)
            {
                case TipoDurataTerapia.Giorni_tutti:
                    str = "G";
                    break;

                case TipoDurataTerapia.Giorni_altro:
                    str = "1";
                    break;

                case TipoDurataTerapia.Giorni_ogni_2:
                    str = "2";
                    break;

                case TipoDurataTerapia.Giorni_ogni_30:
                    str = "3";
                    break;

                case TipoDurataTerapia.Giorni_ogni_15:
                    str = "5";
                    break;

                case TipoDurataTerapia.Giorni_ogni_7:
                    str = "7";
                    break;

                case TipoDurataTerapia.Continuativa:
                    str = "T";
                    break;

                case TipoDurataTerapia.Continuativa_ogni_2:
                    str = "A";
                    break;

                case TipoDurataTerapia.Continuativa_ogni_7:
                    str = "B";
                    break;

                case TipoDurataTerapia.Continuativa_ogni_15:
                    str = "D";
                    break;

                case TipoDurataTerapia.Continuativa_ogni_30:
                    str = "E";
                    break;

                case TipoDurataTerapia.Continuativa_altro:
                    str = "F";
                    break;

                case TipoDurataTerapia.Esaurimento_Confezioni:
                    str = "C";
                    break;

                case TipoDurataTerapia.Esaurimento_Confezioni_ogni_2:
                    str = "H";
                    break;

                case TipoDurataTerapia.Esaurimento_Confezioni_ogni_7:
                    str = "I";
                    break;

                case TipoDurataTerapia.Esaurimento_Confezioni_ogni_15:
                    str = "L";
                    break;

                case TipoDurataTerapia.Esaurimento_Confezioni_ogni_30:
                    str = "M";
                    break;

                case TipoDurataTerapia.Esaurimento_Confezioni_altro:
                    str = "N";
                    break;
            }
            return str;
        }

        /// <summary>
        /// This is the reverse of TipoDurataTerapiaToString. Matching is exact and case-sensitive,
        /// so "g" gives null, not Giorni_tutti.
        /// </summary>
        public static TipoDurataTerapia? StringToTipoDurataTerapia(string tipo_durata)
        {
            if (string.IsNullOrEmpty(tipo_durata))
            {
                return null;
            }
            TipoDurataTerapia? nullable = null;
            switch (tipo_durata)
            {
                case "G":
                    nullable = TipoDurataTerapia.Giorni_tutti;
                    break;

                case "1":
                    nullable = TipoDurataTerapia.Giorni_altro;
                    break;

                case "2":
                    nullable = TipoDurataTerapia.Giorni_ogni_2;
                    break;

                case "3":
                    nullable = TipoDurataTerapia.Giorni_ogni_30;
                    break;

                case "5":
                    nullable = TipoDurataTerapia.Giorni_ogni_15;
                    break;

                case "7":
                    nullable = TipoDurataTerapia.Giorni_ogni_7;
                    break;

                case "T":
                    nullable = TipoDurataTerapia.Continuativa;
                    break;

                case "A":
                    nullable = TipoDurataTerapia.Continuativa_ogni_2;
                    break;

                case "B":
                    nullable = TipoDurataTerapia.Continuativa_ogni_7;
                    break;

                case "D":
                    nullable = TipoDurataTerapia.Continuativa_ogni_15;
                    break;

                case "E":
                    nullable = TipoDurataTerapia.Continuativa_ogni_30;
                    break;

                case "F":
                    nullable = TipoDurataTerapia.Continuativa_altro;
                    break;

                case "C":
                    nullable = TipoDurataTerapia.Esaurimento_Confezioni;
                    break;

                case "H":
                    nullable = TipoDurataTerapia.Esaurimento_Confezioni_ogni_2;
                    break;

                case "I":
                    nullable = TipoDurataTerapia.Esaurimento_Confezioni_ogni_7;
                    break;

                case "L":
                    nullable = TipoDurataTerapia.Esaurimento_Confezioni_ogni_15;
                    break;

                case "M":
                    nullable = TipoDurataTerapia.Esaurimento_Confezioni_ogni_30;
                    break;

                case "N":
                    nullable = TipoDurataTerapia.Esaurimento_Confezioni_altro;
                    break;
            }
            return nullable;
        }

        /// <summary>
        /// Writes the codes that ConvertTipoAllegato(string) reads back, with the same mixed case.
        /// A value with no case gives null.
        /// </summary>
        public static string ConvertTipoAllegato(TipoAllegato tipo)
        {
            string str = null;
            switch (tipo)
            {
                case TipoAllegato.Dato:
                    str = "d";
                    break;

                case TipoAllegato.Immagine:
                    str = "i";
                    break;

                case TipoAllegato.Blob:
                    str = "X";
                    break;
            }
            return str;
        }

        /// <summary>
        /// Matching is case-sensitive and the codes mix cases: Dato is lowercase "d", Immagine is
        /// lowercase "i" and Blob is uppercase "X". An unknown code gives null.
        /// </summary>
        public static TipoAllegato? ConvertTipoAllegato(string tabella)
        {
            TipoAllegato? nullable = null;
            switch (tabella)
            {
                case "d":
                    nullable = TipoAllegato.Dato;
                    break;

                case "i":
                    nullable = TipoAllegato.Immagine;
                    break;

                case "X":
                    nullable = TipoAllegato.Blob;
                    break;
            }
            return nullable;
        }

        /// <summary>
        /// Ignores case, so "acc" gives ACC. A null, empty or unknown code gives null.
        /// </summary>
        public static TipoImpegnativa? ConvertTipoImpegnativa(string tipo_operaz)
        {
            if (string.IsNullOrEmpty(tipo_operaz))
            {
                return null;
            }
            TipoImpegnativa? nullable = null;
            switch (tipo_operaz.ToUpper())
            {
                case "ACC":
                    nullable = TipoImpegnativa.ACC;
                    break;

                case "TER":
                    nullable = TipoImpegnativa.TER;
                    break;

                case "RIA":
                    nullable = TipoImpegnativa.RIA;
                    break;
            }
            return nullable;
        }

        /// <summary>
        /// Writes the same three-letter uppercase codes that ConvertTipoImpegnativa(string)
        /// accepts. Null in gives null out.
        /// </summary>
        public static string ConvertTipoImpegnativa(TipoImpegnativa? tipo_operaz)
        {
            if (!tipo_operaz.HasValue)
            {
                return null;
            }
            string str = null;
            if (tipo_operaz.HasValue)
            {
                switch (tipo_operaz.GetValueOrDefault())
                {
                    case TipoImpegnativa.ACC:
                        str = "ACC";
                        break;

                    case TipoImpegnativa.TER:
                        str = "TER";
                        break;

                    case TipoImpegnativa.RIA:
                        str = "RIA";
                        break;
                }
            }
            return str;
        }

        /// <summary>
        /// Any code outside the listed letters gives NonRevocato, including null and empty. A blank
        /// column therefore reads as an active enrolment.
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
            return StatoAffiliazione.NonRevocato;
        }

        /// <summary>
        /// NonRevocato, and any other unlisted value, writes null. That null reads back as
        /// NonRevocato through ConvertStatoRevoca(string).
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
        /// Null, or a value with no case, gives null. ConvertConvenzione(string) maps the four
        /// letters back.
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
        /// Matching is exact and case-sensitive. Anything else, including null, gives null.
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
        /// Matches the three-character code exactly, so the leading zero matters: "041" and "042"
        /// have their own prefixes, and "41" matches nothing. An unknown or null code gives an
        /// empty string, not null.
        /// </summary>
        public static string GetPrefissoRegione(string codiceRegione)
        {
            string str = "";
            switch (codiceRegione)
            {
                case "130":
                    str = "IZ";
                    break;

                case "170":
                    str = "NB";
                    break;

                case "041":
                    str = "CB";
                    break;

                case "150":
                    str = "CC";
                    break;

                case "080":
                    str = "IS";
                    break;

                case "060":
                    str = "FV";
                    break;

                case "120":
                    str = "LA";
                    break;

                case "070":
                    str = "IL";
                    break;

                case "030":
                    str = "LS";
                    break;

                case "110":
                    str = "CM";
                    break;

                case "140":
                    str = "CL";
                    break;

                case "010":
                    str = "CP";
                    break;

                case "160":
                    str = "PU";
                    break;

                case "200":
                    str = "SA";
                    break;

                case "190":
                    str = "NS";
                    break;

                case "090":
                    str = "CT";
                    break;

                case "042":
                    str = "IA";
                    break;

                case "100":
                    str = "IU";
                    break;

                case "020":
                    str = "VD";
                    break;

                case "050":
                    str = "CV";
                    break;
            }
            return str;
        }

        /// <summary>
        /// Null in gives null out. The letters are the ones ConvertAssociabilita(string) reads
        /// back.
        /// </summary>
        public static string ConvertAssociabilita(TipoAssociabilita? tass)
        {
            string str = null;
            if (tass.HasValue)
            {
                switch (tass.Value)
                {
                    case TipoAssociabilita.Associabile:
                        str = "A";
                        break;

                    case TipoAssociabilita.UsoInterno:
                        str = "X";
                        break;

                    case TipoAssociabilita.NonAssociabile:
                        str = "N";
                        break;

                    case TipoAssociabilita.StampaSingola:
                        str = "S";
                        break;
                }
            }
            return str;
        }

        /// <summary>
        /// Ignores case using the invariant culture. Null, empty or unknown codes give null.
        /// </summary>
        public static TipoAssociabilita? ConvertAssociabilita(string tass)
        {
            TipoAssociabilita? nullable = null;
            if (!string.IsNullOrEmpty(tass))
            {
                switch (tass.ToUpperInvariant())
                {
                    case "A":
                        nullable = TipoAssociabilita.Associabile;
                        break;

                    case "X":
                        nullable = TipoAssociabilita.UsoInterno;
                        break;

                    case "N":
                        nullable = TipoAssociabilita.NonAssociabile;
                        break;

                    case "S":
                        nullable = TipoAssociabilita.StampaSingola;
                        break;
                }
            }
            return nullable;
        }

        /// <summary>
        /// Writes the consent level as one digit from "0" to "6". NonRegistrata writes an empty
        /// string, which ConvertPrivacySole(string) reads back as NonRegistrata. A value outside
        /// the listed cases also writes an empty string, so it reads back as NonRegistrata too.
        /// </summary>
        public static string ConvertPrivacySole(PrivacySole sole)
        {
            string str = string.Empty;
            switch (sole)
            {
                case PrivacySole.NonRegistrata:
                    str = "";
                    break;

                case PrivacySole.Negato:
                    str = "0";
                    break;

                case PrivacySole.Revocato:
                    str = "1";
                    break;

                case PrivacySole.RevocatoConCancellazione:
                    str = "2";
                    break;

                case PrivacySole.Scaduto:
                    str = "3";
                    break;

                case PrivacySole.Livello0:
                    str = "4";
                    break;

                case PrivacySole.Livello1:
                    str = "5";
                    break;

                case PrivacySole.Livello2:
                    str = "6";
                    break;
            }
            return str;
        }

        /// <summary>
        /// A null or empty code gives NonRegistrata. That value is set before the switch and
        /// survives it, because neither null nor "" matches any case. Any other unknown code, such
        /// as "7", gives null rather than NonRegistrata.
        /// </summary>
        public static PrivacySole? ConvertPrivacySole(string sole)
        {
            PrivacySole? nullable = null;
            if (string.IsNullOrEmpty(sole))
            {
                nullable = new PrivacySole?(PrivacySole.NonRegistrata);
            }
            switch (sole)
            {
                case "0":
                    nullable = PrivacySole.Negato;
                    break;

                case "1":
                    nullable = PrivacySole.Revocato;
                    break;

                case "2":
                    nullable = PrivacySole.RevocatoConCancellazione;
                    break;

                case "3":
                    nullable = PrivacySole.Scaduto;
                    break;

                case "4":
                    nullable = PrivacySole.Livello0;
                    break;

                case "5":
                    nullable = PrivacySole.Livello1;
                    break;

                case "6":
                    nullable = PrivacySole.Livello2;
                    break;
            }
            return nullable;
        }

        /// <summary>
        /// Farmacologica is "R", not a letter from its name. StringToCauseMenopausa reads these
        /// letters back. A value with no case gives null.
        /// </summary>
        public static string CauseMenopausaToString(MenopausaCause menopausa)
        {
            string str = null;
            switch (menopausa)
            {
                case MenopausaCause.Chirurgica:
                    str = "C";
                    break;

                case MenopausaCause.Farmacologica:
                    str = "R";
                    break;

                case MenopausaCause.Fisiologica:
                    str = "F";
                    break;

                case MenopausaCause.Non_specificato:
                    str = "N";
                    break;
            }
            return str;
        }

        /// <summary>
        /// Null, empty or whitespace-only input gives null, as does an unknown letter. The match
        /// ignores case using the invariant culture.
        /// </summary>
        public static MenopausaCause? StringToCauseMenopausa(string menopausa)
        {
            MenopausaCause? nullable = null;
            if (string.IsNullOrWhiteSpace(menopausa))
            {
                return nullable;
            }
            switch (menopausa.ToUpperInvariant())
            {
                case "C":
                    nullable = MenopausaCause.Chirurgica;
                    break;

                case "R":
                    nullable = MenopausaCause.Farmacologica;
                    break;

                case "F":
                    nullable = MenopausaCause.Fisiologica;
                    break;

                case "N":
                    nullable = MenopausaCause.Non_specificato;
                    break;
            }
            return nullable;
        }
    }
}
