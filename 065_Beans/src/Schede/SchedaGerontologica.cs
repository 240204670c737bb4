/*
 * Models a gerontological assessment record. Nested enums list the allowed answers for each graded
 * item, and paired static converters map every enum member to a short text code and back. Each
 * pair is inverse on its declared values, so a value encoded and then decoded comes back
 * unchanged. Both directions return null instead of throwing: the enum side for values outside the
 * declared members, and the string side for blank or unknown codes. The instance properties hold
 * the answers, and none of them calls the converters. Nullable properties keep an unanswered item
 * apart from false, and plain bools cannot.
 */
using System;

namespace Beans.Schede
{
    public class SchedaGerontologica
    {
        /// <summary>
        /// Underlying values follow declaration order, from NORMALE 0 to LETTO 7, and differ from
        /// the codes of ConvertTipiMobilita; for example, POLTRONA is 6 but encodes as "3".
        /// Reordering members therefore changes the integers but not the codes.
        /// </summary>
        public enum TipiMobilita
        {
            NORMALE,
            LIMITATA,
            BASTONE,
            GIRELLO,
            ACCOMPAGNATORE,
            ALTRO_AIUTO,
            POLTRONA,
            LETTO,
        }

        /// <summary>
        /// Encoded as the single letters "N", "U" and "F" by ConvertIncontinenza.
        /// </summary>
        public enum TipiIncontinenza
        {
            NO,
            URINARIA,
            FECALE,
        }

        /// <summary>
        /// VALUTARE_CON_SCALA gets its own code, "V", rather than sharing one with NO or SI.
        /// </summary>
        public enum TipiStatoMentale
        {
            NO,
            SI,
            VALUTARE_CON_SCALA,
        }

        /// <summary>
        /// Shared by the six assistance items. Its code depends on the converter used, because the
        /// general, Servizi and Alimentazione pairs encode ASSISTENZA_TOTALE as "D1", "D2" and "D"
        /// respectively.
        /// </summary>
        public enum TipiAssistenza
        {
            NO_ASSISTENZA,
            ASSISTENZA_PARZIALE,
            ASSISTENZA_TOTALE,
        }

        /// <summary>
        /// The codes "1A" to "0A" also appear in TipiAcquisti, TipiTrasporto, TipiFarmaci and
        /// TipiDenaro for other members, so a code means something only together with its own
        /// converter.
        /// </summary>
        public enum TipiTelefono
        {
            NO_ASSISTENZA,
            SOLO_NUMERI_CONOSCIUTI,
            SOLO_RISPOSTA,
            INCAPACE,
        }

        /// <summary>
        /// Here "0A" decodes to PICCOLI, while the same code is INCAPACE for TipiTelefono.
        /// </summary>
        public enum TipiAcquisti
        {
            NO_ASSISTENZA,
            PICCOLI,
            NECESSITA_ACCOMPAGNAMENTO,
            INCAPACE,
        }

        /// <summary>
        /// Five members, each mapped to a distinct code among "1A", "1B", "1C", "0A" and "0B".
        /// </summary>
        public enum TipiTrasporto
        {
            AUTONOMO,
            SOLO_TAXI,
            MEZZI_PUBBLICI_ACCOMPAGNAMENTO,
            SOLO_AUTO_E_ASSISTITO,
            INCAPACE,
        }

        public enum TipiFarmaci
        {
            NO_ASSISTENZA,
            SOLO_SE_PREPARATI_ANTICIPATAMENTE,
            NECESSITA_ASSISTENZA_TOTALE,
        }

        /// <summary>
        /// Codes do not follow declaration order: the last member, INCAPACE, is "0A", and the
        /// middle one, NECESSITA_ASSISTENZA, is "1B".
        /// </summary>
        public enum TipiDenaro
        {
            AUTONOMO,
            NECESSITA_ASSISTENZA,
            INCAPACE,
        }

        /// <summary>
        /// Unlike the other enums, the underlying values 0 to 4 equal the codes; for example, MEDIE
        /// is 2 and encodes as "2".
        /// </summary>
        public enum TipoIstruzione
        {
            NESSUNO,
            ELEMENTARI,
            MEDIE,
            SUPERIORI,
            UNIVERSITA,
        }


        /// <summary>
        /// A value cast from an integer outside the eight members, such as (TipiMobilita)8, matches
        /// no case and reaches the final return null.
        /// </summary>
        public static string ConvertTipiMobilita(TipiMobilita tipoUtente)
        {
            #region " convert validi"
            switch (tipoUtente)
            {
                case TipiMobilita.ACCOMPAGNATORE:
                    return "2C";
                case TipiMobilita.ALTRO_AIUTO:
                    return "2D";
                case TipiMobilita.BASTONE:
                    return "2A";
                case TipiMobilita.GIRELLO:
                    return "2B";
                case TipiMobilita.LETTO:
                    return "4";
                case TipiMobilita.LIMITATA:
                    return "1";
                case TipiMobilita.NORMALE:
                    return "0";
                case TipiMobilita.POLTRONA:
                    return "3";
            }
            #endregion

            // Callers of every enum-to-code converter must therefore handle a null code.
            return null;
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "2a" or " 2A" returns null, just like an
        /// unknown code.
        /// </summary>
        public static TipiMobilita? ConvertTipiMobilita(string tipoUtente)
        {
            // Null, empty or whitespace-only input returns null before the switch. Every
            // code-to-enum converter below starts with this same guard.
            if (string.IsNullOrWhiteSpace(tipoUtente)) return null;

            #region " convert validi"
            switch (tipoUtente)
            {
                case "2C":
                    return TipiMobilita.ACCOMPAGNATORE;
                case "2D":
                    return TipiMobilita.ALTRO_AIUTO;
                case "2A":
                    return TipiMobilita.BASTONE;
                case "2B":
                    return TipiMobilita.GIRELLO;
                case "4":
                    return TipiMobilita.LETTO;
                case "1":
                    return TipiMobilita.LIMITATA;
                case "0":
                    return TipiMobilita.NORMALE;
                case "3":
                    return TipiMobilita.POLTRONA;
            }
            #endregion

            // The same null covers both a blank input and an unrecognised one, so callers cannot
            // tell the two apart.
            return null;
        }

        /// <summary>
        /// Three answers map to three distinct letters, and undeclared values give null.
        /// </summary>
        public static string ConvertIncontinenza(TipiIncontinenza tipi)
        {
            #region " convert validi"
            switch (tipi)
            {
                case TipiIncontinenza.FECALE:
                    return "F";
                case TipiIncontinenza.URINARIA:
                    return "U";
                case TipiIncontinenza.NO:
                    return "N";
            }
            #endregion

            return null;
        }

        /// <summary>
        /// Accepts only "F", "U" and "N" in exact case; anything else gives null.
        /// </summary>
        public static TipiIncontinenza? ConvertIncontinenza(string tipo)
        {
            if (string.IsNullOrWhiteSpace(tipo)) return null;

            #region " convert validi"
            switch (tipo)
            {
                case "F":
                    return TipiIncontinenza.FECALE;
                case "U":
                    return TipiIncontinenza.URINARIA;
                case "N":
                    return TipiIncontinenza.NO;
            }
            #endregion

            return null;
        }

        /// <summary>
        /// Encodes as "N", "S" or "V"; undeclared values give null.
        /// </summary>
        public static string ConvertStatoMentale(TipiStatoMentale tipi)
        {
            #region " convert validi"
            switch (tipi)
            {
                case TipiStatoMentale.NO:
                    return "N";
                case TipiStatoMentale.SI:
                    return "S";
                case TipiStatoMentale.VALUTARE_CON_SCALA:
                    return "V";
            }
            #endregion

            return null;
        }

        /// <summary>
        /// Decodes only "N", "S" and "V"; other or blank input gives null.
        /// </summary>
        public static TipiStatoMentale? ConvertStatoMentale(string tipo)
        {
            if (string.IsNullOrWhiteSpace(tipo)) return null;

            #region " convert validi"
            switch (tipo)
            {
                case "N":
                    return TipiStatoMentale.NO;
                case "S":
                    return TipiStatoMentale.SI;
                case "V":
                    return TipiStatoMentale.VALUTARE_CON_SCALA;
            }
            #endregion

            return null;
        }

        /// <summary>
        /// In the general coding, NO_ASSISTENZA is "I1", partial assistance is "I2" and total
        /// assistance is "D1".
        /// </summary>
        public static string ConvertTipiAssistenza(TipiAssistenza tipi)
        {
            #region " convert validi"
            switch (tipi)
            {
                case TipiAssistenza.ASSISTENZA_PARZIALE:
                    return "I2";
                case TipiAssistenza.ASSISTENZA_TOTALE:
                    return "D1";
                case TipiAssistenza.NO_ASSISTENZA:
                    return "I1";
            }
            #endregion

            return null;
        }

        /// <summary>
        /// In this coding, "D1" decodes to ASSISTENZA_TOTALE, whereas the Servizi pair reads the
        /// same code as partial assistance.
        /// </summary>
        public static TipiAssistenza? ConvertTipiAssistenza(string tipo)
        {
            if (string.IsNullOrWhiteSpace(tipo)) return null;

            #region " convert validi"
            switch (tipo)
            {
                case "I2":
                    return TipiAssistenza.ASSISTENZA_PARZIALE;
                case "D1":
                    return TipiAssistenza.ASSISTENZA_TOTALE;
                case "I1":
                    return TipiAssistenza.NO_ASSISTENZA;
            }
            #endregion

            return null;
        }

        /// <summary>
        /// In the Servizi coding, partial assistance becomes "D1" and total becomes "D2", so
        /// ASSISTENZA_TOTALE yields "D1" from ConvertTipiAssistenza but "D2" here.
        /// </summary>
        public static string ConvertTipiAssistenzaServizi(TipiAssistenza tipi)
        {
            #region " convert validi"
            switch (tipi)
            {
                case TipiAssistenza.ASSISTENZA_PARZIALE:
                    return "D1";
                case TipiAssistenza.ASSISTENZA_TOTALE:
                    return "D2";
                case TipiAssistenza.NO_ASSISTENZA:
                    return "I1";
            }
            #endregion

            return null;
        }

        /// <summary>
        /// A Servizi code decoded with ConvertTipiAssistenza instead would turn "D1" into total
        /// assistance, and "D2" would give null there.
        /// </summary>
        public static TipiAssistenza? ConvertTipiAssistenzaServizi(string tipo)
        {
            if (string.IsNullOrWhiteSpace(tipo)) return null;

            #region " convert validi"
            switch (tipo)
            {
                case "D1":
                    return TipiAssistenza.ASSISTENZA_PARZIALE;
                case "D2":
                    return TipiAssistenza.ASSISTENZA_TOTALE;
                case "I1":
                    return TipiAssistenza.NO_ASSISTENZA;
            }
            #endregion

            return null;
        }

        /// <summary>
        /// Total assistance is the one-letter "D", while "I1" and "I2" match the general coding.
        /// </summary>
        public static string ConvertTipiAssistenzaAlimentazione(TipiAssistenza tipi)
        {
            #region " convert validi"
            switch (tipi)
            {
                case TipiAssistenza.ASSISTENZA_PARZIALE:
                    return "I2";
                case TipiAssistenza.ASSISTENZA_TOTALE:
                    return "D";
                case TipiAssistenza.NO_ASSISTENZA:
                    return "I1";
            }
            #endregion

            return null;
        }

        /// <summary>
        /// "D1" and "D2" are not in this table and give null.
        /// </summary>
        public static TipiAssistenza? ConvertTipiAssistenzaAlimentazione(string tipo)
        {
            if (string.IsNullOrWhiteSpace(tipo)) return null;

            #region " convert validi"
            switch (tipo)
            {
                case "I2":
                    return TipiAssistenza.ASSISTENZA_PARZIALE;
                case "D":
                    return TipiAssistenza.ASSISTENZA_TOTALE;
                case "I1":
                    return TipiAssistenza.NO_ASSISTENZA;
            }
            #endregion

            return null;
        }

        /// <summary>
        /// The first three members become "1A" to "1C" in order, and INCAPACE becomes "0A".
        /// </summary>
        public static string ConvertTipiTelefono(TipiTelefono tipi)
        {
            #region " convert validi"
            switch (tipi)
            {
                case TipiTelefono.NO_ASSISTENZA:
                    return "1A";
                case TipiTelefono.SOLO_NUMERI_CONOSCIUTI:
                    return "1B";
                case TipiTelefono.SOLO_RISPOSTA:
                    return "1C";
                case TipiTelefono.INCAPACE:
                    return "0A";
            }
            #endregion

            return null;
        }

        /// <summary>
        /// A code from another item's table, such as "0B", is absent here and gives null.
        /// </summary>
        public static TipiTelefono? ConvertTipiTelefono(string tipo)
        {
            if (string.IsNullOrWhiteSpace(tipo)) return null;

            #region " convert validi"
            switch (tipo)
            {
                case "1A":
                    return TipiTelefono.NO_ASSISTENZA;
                case "1B":
                    return TipiTelefono.SOLO_NUMERI_CONOSCIUTI;
                case "1C":
                    return TipiTelefono.SOLO_RISPOSTA;
                case "0A":
                    return TipiTelefono.INCAPACE;
            }
            #endregion

            return null;
        }

        /// <summary>
        /// NO_ASSISTENZA is "1A", and the other three members get "0A", "0B" and "0C" in
        /// declaration order.
        /// </summary>
        public static string ConvertTipiAcquisti(TipiAcquisti tipi)
        {
            #region " convert validi"
            switch (tipi)
            {
                case TipiAcquisti.NO_ASSISTENZA:
                    return "1A";
                case TipiAcquisti.NECESSITA_ACCOMPAGNAMENTO:
                    return "0B";
                case TipiAcquisti.PICCOLI:
                    return "0A";
                case TipiAcquisti.INCAPACE:
                    return "0C";
            }
            #endregion

            return null;
        }

        /// <summary>
        /// Accepts "1A", "0A", "0B" and "0C"; others give null.
        /// </summary>
        public static TipiAcquisti? ConvertTipiAcquisti(string tipo)
        {
            if (string.IsNullOrWhiteSpace(tipo)) return null;

            #region " convert validi"
            switch (tipo)
            {
                case "1A":
                    return TipiAcquisti.NO_ASSISTENZA;
                case "0B":
                    return TipiAcquisti.NECESSITA_ACCOMPAGNAMENTO;
                case "0A":
                    return TipiAcquisti.PICCOLI;
                case "0C":
                    return TipiAcquisti.INCAPACE;
            }
            #endregion

            return null;
        }

        /// <summary>
        /// AUTONOMO, SOLO_TAXI and MEZZI_PUBBLICI_ACCOMPAGNAMENTO become "1A" to "1C",
        /// SOLO_AUTO_E_ASSISTITO becomes "0A", and INCAPACE becomes "0B".
        /// </summary>
        public static string ConvertTipiTrasporto(TipiTrasporto tipi)
        {
            #region " convert validi"
            switch (tipi)
            {
                case TipiTrasporto.AUTONOMO:
                    return "1A";
                case TipiTrasporto.INCAPACE:
                    return "0B";
                case TipiTrasporto.MEZZI_PUBBLICI_ACCOMPAGNAMENTO:
                    return "1C";
                case TipiTrasporto.SOLO_AUTO_E_ASSISTITO:
                    return "0A";
                case TipiTrasporto.SOLO_TAXI:
                    return "1B";
            }
            #endregion

            return null;
        }

        /// <summary>
        /// The mapping is one-to-one, so decoding any output of ConvertTipiTrasporto restores the
        /// original member.
        /// </summary>
        public static TipiTrasporto? ConvertTipiTrasporto(string tipo)
        {
            if (string.IsNullOrWhiteSpace(tipo)) return null;

            #region " convert validi"
            switch (tipo)
            {
                case "1A":
                    return TipiTrasporto.AUTONOMO;
                case "0B":
                    return TipiTrasporto.INCAPACE;
                case "1C":
                    return TipiTrasporto.MEZZI_PUBBLICI_ACCOMPAGNAMENTO;
                case "0A":
                    return TipiTrasporto.SOLO_AUTO_E_ASSISTITO;
                case "1B":
                    return TipiTrasporto.SOLO_TAXI;
            }
            #endregion

            return null;
        }

        /// <summary>
        /// Encodes as "1A", "0A" or "0B" in declaration order.
        /// </summary>
        public static string ConvertTipiFarmaci(TipiFarmaci tipi)
        {
            #region " convert validi"
            switch (tipi)
            {
                case TipiFarmaci.NO_ASSISTENZA:
                    return "1A";
                case TipiFarmaci.SOLO_SE_PREPARATI_ANTICIPATAMENTE:
                    return "0A";
                case TipiFarmaci.NECESSITA_ASSISTENZA_TOTALE:
                    return "0B";
            }
            #endregion

            return null;
        }

        /// <summary>
        /// "1B", which is valid for other items, gives null here.
        /// </summary>
        public static TipiFarmaci? ConvertTipiFarmaci(string tipo)
        {
            if (string.IsNullOrWhiteSpace(tipo)) return null;

            #region " convert validi"
            switch (tipo)
            {
                case "1A":
                    return TipiFarmaci.NO_ASSISTENZA;
                case "0A":
                    return TipiFarmaci.SOLO_SE_PREPARATI_ANTICIPATAMENTE;
                case "0B":
                    return TipiFarmaci.NECESSITA_ASSISTENZA_TOTALE;
            }
            #endregion

            return null;
        }

        /// <summary>
        /// AUTONOMO is "1A", NECESSITA_ASSISTENZA is "1B" and INCAPACE is "0A".
        /// </summary>
        public static string ConvertTipiDenaro(TipiDenaro tipi)
        {
            #region " convert validi"
            switch (tipi)
            {
                case TipiDenaro.AUTONOMO:
                    return "1A";
                case TipiDenaro.INCAPACE:
                    return "0A";
                case TipiDenaro.NECESSITA_ASSISTENZA:
                    return "1B";
            }
            #endregion

            return null;
        }

        /// <summary>
        /// Accepts only "1A", "0A" and "1B".
        /// </summary>
        public static TipiDenaro? ConvertTipiDenaro(string tipo)
        {
            if (string.IsNullOrWhiteSpace(tipo)) return null;

            #region " convert validi"
            switch (tipo)
            {
                case "1A":
                    return TipiDenaro.AUTONOMO;
                case "0A":
                    return TipiDenaro.INCAPACE;
                case "1B":
                    return TipiDenaro.NECESSITA_ASSISTENZA;
            }
            #endregion

            return null;
        }

        /// <summary>
        /// The single-digit code equals the member's underlying value.
        /// </summary>
        public static string ConvertTipoIstruzione(TipoIstruzione tipi)
        {
            #region " convert validi"
            switch (tipi)
            {
                case TipoIstruzione.ELEMENTARI:
                    return "1";
                case TipoIstruzione.MEDIE:
                    return "2";
                case TipoIstruzione.NESSUNO:
                    return "0";
                case TipoIstruzione.SUPERIORI:
                    return "3";
                case TipoIstruzione.UNIVERSITA:
                    return "4";
            }
            #endregion

            return null;
        }

        /// <summary>
        /// Codes are matched as strings, not parsed as numbers, so "04" or "5" gives null.
        /// </summary>
        public static TipoIstruzione? ConvertTipoIstruzione(string tipo)
        {
            if (string.IsNullOrWhiteSpace(tipo)) return null;

            #region " convert validi"
            switch (tipo)
            {
                case "1":
                    return TipoIstruzione.ELEMENTARI;
                case "2":
                    return TipoIstruzione.MEDIE;
                case "0":
                    return TipoIstruzione.NESSUNO;
                case "3":
                    return TipoIstruzione.SUPERIORI;
                case "4":
                    return TipoIstruzione.UNIVERSITA;
            }
            #endregion

            return null;
        }

        /// <summary>
        /// Stored as text; nothing in this class generates or checks it.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The patient and doctor references are typed as Interface.IIdMw, unlike the string Id and
        /// IdEsterno.
        /// </summary>
        public Interface.IIdMw CodicePaziente { get; set; }

        public Interface.IIdMw IdMedico { get; set; }

        public string IdEsterno { get; set; }

        /// <summary>
        /// Both dates may be null, and no order between them is enforced.
        /// </summary>
        public DateTime? DataCompilazione { get; set; }

        public DateTime? DataAggiornamento { get; set; }

        /// <summary>
        /// Three-state flags, where null stays distinct from false.
        /// </summary>
        public bool? SituazioneAbitativaIdonea { get; set; }

        public bool? SituazioneFamiliareIdonea { get; set; }

        public bool? SituazioneSocialeIdonea { get; set; }

        public bool? SituazioneEconomicaIdonea { get; set; }

        public string IndicazioniProgrammaAssistenziale { get; set; }

        /// <summary>
        /// There are three free-text problem slots and three therapy slots, with no property for a
        /// fourth entry.
        /// </summary>
        public string Problema1 { get; set; }

        public string Problema2 { get; set; }

        public string Problema3 { get; set; }

        public string Terapia1InAtto { get; set; }

        public string Terapia2InAtto { get; set; }

        public string Terapia3InAtto { get; set; }

        public bool? RischioIpotensione { get; set; }

        public string Dentatura { get; set; }

        public string CavoOrale { get; set; }

        /// <summary>
        /// Height and weight are stored as text, so no unit or numeric range is enforced.
        /// </summary>
        public string Altezza { get; set; }

        public string Peso { get; set; }

        /// <summary>
        /// ConvertTipiMobilita takes the non-nullable enum, so callers must check HasValue and pass
        /// Value.
        /// </summary>
        public TipiMobilita? Mobilita { get; set; }

        public string NoteMobilita { get; set; }

        /// <summary>
        /// Cadute and Decubito are plain bools that default to false, so "not answered" reads the
        /// same as false.
        /// </summary>
        public bool Cadute { get; set; }

        public bool Decubito { get; set; }

        /// <summary>
        /// Free text that is not checked against Decubito.
        /// </summary>
        public string SedeUlcerazioniDecubito { get; set; }

        public TipiIncontinenza? Incontinenza { get; set; }

        public bool? Udito { get; set; }

        public bool? Vista { get; set; }

        public TipiStatoMentale? StatoMentale { get; set; }

        public bool? Antitetanica { get; set; }

        public bool? Antinfluenzale { get; set; }

        public bool? Antipneumococcica { get; set; }

        /// <summary>
        /// Servizi and Alimentazione have dedicated converter pairs whose codes differ from the
        /// general pair for ASSISTENZA_TOTALE.
        /// </summary>
        public TipiAssistenza? Bagno { get; set; }

        public TipiAssistenza? Vestirsi { get; set; }

        public TipiAssistenza? Servizi { get; set; }

        public TipiAssistenza? Spostamenti { get; set; }

        public TipiAssistenza? Continenza { get; set; }

        public TipiAssistenza? Alimentazione { get; set; }

        /// <summary>
        /// The summary and evaluation are stored text, not computed from the six items above.
        /// </summary>
        public string RiepilogoAdl { get; set; }

        public string ValutazioneAdl { get; set; }

        /// <summary>
        /// Each of these five items must be encoded and decoded with its own pair, because their
        /// codes overlap.
        /// </summary>
        public TipiTelefono? Telefono { get; set; }

        public TipiAcquisti? Acquisti { get; set; }

        public TipiTrasporto? Trasporto { get; set; }

        public TipiFarmaci? Farmaci { get; set; }

        public TipiDenaro? Denaro { get; set; }

        public string RiepilogoIadl { get; set; }

        public string ValutazioneIadl { get; set; }

        /// <summary>
        /// Fifteen nullable answers run from here to InferioreAAltri; the class stores them
        /// individually and does not score them.
        /// </summary>
        public bool? SoddisfattoVita { get; set; }

        public bool? AbbandonatoInteressi { get; set; }

        public bool? VitaVuota { get; set; }

        public bool? Annoiato { get; set; }

        public bool? BuonUmore { get; set; }

        public bool? QualcosaDiBrutto { get; set; }

        public bool? Felice { get; set; }

        public bool? Disorientato { get; set; }

        public bool? ChiusoInCasa { get; set; }

        public bool? SmemoratoPiuDiAltri { get; set; }

        public bool? BelloVivere { get; set; }

        public bool? PrivoDiValore { get; set; }

        public bool? PienoDiEnergia { get; set; }

        public bool? SenzaSperanza { get; set; }

        public bool? InferioreAAltri { get; set; }

        /// <summary>
        /// The score is a string set from outside; nothing here derives it from the answers.
        /// </summary>
        public string PunteggioDepressione { get; set; }

        public string ValutazioneDepressione { get; set; }

        public TipoIstruzione? Istruzione { get; set; }

        /// <summary>
        /// Ten nullable answers run from SaGiornoOggi to SaContareIndietro, and null stays distinct
        /// from false.
        /// </summary>
        public bool? SaGiornoOggi { get; set; }

        public bool? SaGiornoSettimana { get; set; }

        public bool? SaPostoAttuale { get; set; }

        public bool? SaNumeroTelefono { get; set; }

        public bool? SaHanni { get; set; }

        public bool? SaDataNascita { get; set; }

        public bool? SaPapa { get; set; }

        public bool? SaPapaPrecedente { get; set; }

        public bool? SaCognomeMadre { get; set; }

        public bool? SaContareIndietro { get; set; }

        public string PunteggioStatoMentale { get; set; }

        public string ValutazioneStatoMentale { get; set; }

        /// <summary>
        /// The completion flags are independent plain bools; setting every section flag does not
        /// set SchedaCompleta or check any answer.
        /// </summary>
        public bool AdlCompleta { get; set; }

        public bool IadlCompleta { get; set; }

        public bool DepressioneCompleta { get; set; }

        public bool StatoMentaleCompleta { get; set; }

        public bool SituazioneEconomicaCompleta { get; set; }

        public bool CondizioneFisicaCompleta { get; set; }

        public bool SchedaCompleta { get; set; }


    }
}
