/*
 * Builds a per-doctor statistics snapshot on the practice database through an IMillewin
 * connection. GetIXRIVEXStats resolves the doctor id and runs PrepareData's batch of SQL commands.
 * It then reads one SUM per indicator code from registry.IXRIVEX_stats into an IXRIVEXStats
 * object, and finally runs EraseData, which deletes the doctor's refresh_status rows and drops
 * #tbl_pazienti. The command texts are StringLookup fragments joined with yyyy-MM-dd dates and the
 * doctor id, with single quotes doubled by Sanitize or Quote. GetIntScalar turns the first row of
 * each select into an int, and GetPazientiTotali is a separate public count outside the prepare
 * and erase sequence.
 */
using System;
using System.Collections.Generic;
using Elvetia.Millewin.Contract;
using IXRIVEX.Resources;
using System.Data;
using StringLookup = LookupStrings.StringLookup;

namespace IXRIVEX
{
    /// <summary>
    /// Each public call runs its commands one after another on the m_Mw connection passed to the
    /// constructor.
    /// </summary>
    public class IXRIVEXData
    {
        /// <summary>
        /// Every date that PrepareData places in the SQL text is rendered with this pattern,
        /// four-digit year first.
        /// </summary>
        private const string FormatoData = "yyyy-MM-dd";

        private IMillewin m_Mw = null;
        private IXRIVEXStats m_Stats = null;

        /// <summary>
        /// The connection is stored as given. Its User is read whenever a caller passes no doctor
        /// id.
        /// </summary>
        public IXRIVEXData(IMillewin mw)
        {
            m_Mw = mw;
        }

        /// <summary>
        /// Calcola le statistiche IVQAC dalla data di estrazione
        /// </summary>
        public IXRIVEXStats GetIXRIVEXStats(DateTime dataestrazione, string idMedico = "")
        {
            // A null or empty id falls back to the logged-in user's IdMw.IdStr, so the prepare,
            // the counts and the erase all use the same id.
            if (string.IsNullOrEmpty(idMedico))
                idMedico = this.m_Mw.User.IdMw.IdStr;

            // Runs before the counts are read. If its first command fails it throws, so no counts
            // are read and EraseData is not reached.
            PrepareData(dataestrazione, idMedico);

            // Inizializza la classe senza pescare le variabili dal contesto, sono stati calcolati prima con la proc
            IXRIVEXStats ixrivex = GetIxrivexStats(idMedico, dataestrazione);

            // Runs only after every count has been read, because it deletes the doctor's
            // refresh_status rows and drops #tbl_pazienti.
            EraseData(idMedico);

            return ixrivex;
        }

        protected string Quote(string Value)
        {
            // Wraps the value in single quotes and doubles any quote inside, so ab'c becomes
            // 'ab''c'. A null value throws inside the try and comes back as null.
            try { return "'" + Value.Replace("'", "''") + "'"; } catch { return Value; }
        }

        protected string Sanitize(string Value)
        {
            // Doubles quotes like Quote but adds no surrounding quotes. It is used where the SQL
            // text already writes the opening and closing quotes, as in EraseData and
            // GetConteggio.
            try { return Value.Replace("'", "''"); } catch { return Value; }
        }

        private void PrepareData(DateTime dataestrazione, string idMedico)
        {
            string sqlCmd;

            // The extraction date as text, reused in most of the commands below.
            string data = dataestrazione.ToString(FormatoData);

            // The first command uses the date several times, the doctor id both escaped bare and
            // quoted, and the date fourteen years earlier. Its result is the only one checked
            // here, and a false return throws.
            sqlCmd = StringLookup.GetString(14) + data
                + StringLookup.GetString(242) + Sanitize(idMedico)
                + StringLookup.GetString(310) + data
                + StringLookup.GetString(514) + data
                + StringLookup.GetString(602) + Quote(idMedico)
                + StringLookup.GetString(698) + dataestrazione.AddYears(-14).ToString(FormatoData)
                + StringLookup.GetString(740);

            // Refresh dati status = popola la materializzata
            if (!m_Mw.ExecuteCommand(sqlCmd))
                throw new Exception("Prepare data error");

            // Filtro sul medico accodato a ogni comando successivo
            string filtroMedico = StringLookup.GetString(890) + Sanitize(idMedico) + "'";

            // Derived cut-offs are one year, five years and fifteen months before the extraction
            // date. AddYears and AddMonths clamp to the last valid day, so 29 February minus one
            // year gives 28 February, and the 31st minus fifteen months falls on the target
            // month's last day when that month is shorter.
            string dataAnnoPrec = dataestrazione.AddYears(-1).ToString(FormatoData);
            string dataCinqueAnni = dataestrazione.AddYears(-5).ToString(FormatoData);
            string dataQuindiciMesi = dataestrazione.AddMonths(-15).ToString(FormatoData);

            // From here each command ends with filtroMedico: the lookup fragment, the escaped id
            // and a closing quote, so each one is limited to this doctor. Their boolean results
            // are ignored, so a failing command does not stop the ones after it.
            m_Mw.ExecuteCommand(StringLookup.GetString(934) + data + StringLookup.GetString(1280) + filtroMedico);
            m_Mw.ExecuteCommand(StringLookup.GetString(1434) + data + StringLookup.GetString(1788) + filtroMedico);
            m_Mw.ExecuteCommand(StringLookup.GetString(1348) + data + StringLookup.GetString(1788) + filtroMedico);
            m_Mw.ExecuteCommand(StringLookup.GetString(2248) + data + StringLookup.GetString(1788) + filtroMedico);
            m_Mw.ExecuteCommand(StringLookup.GetString(2602) + data + StringLookup.GetString(2942) + filtroMedico);
            m_Mw.ExecuteCommand(StringLookup.GetString(3076) + data + StringLookup.GetString(3512) + filtroMedico);
            // These commands use a window from an earlier derived date up to the extraction date,
            // not the extraction date alone.
            m_Mw.ExecuteCommand(StringLookup.GetString(3584) + dataCinqueAnni + StringLookup.GetString(4000) + data
                + StringLookup.GetString(3512) + filtroMedico);
            m_Mw.ExecuteCommand(StringLookup.GetString(4048) + dataAnnoPrec + StringLookup.GetString(4000) + data
                + StringLookup.GetString(4354) + filtroMedico);
            m_Mw.ExecuteCommand(StringLookup.GetString(4362) + dataAnnoPrec + StringLookup.GetString(4000) + data
                + StringLookup.GetString(4668) + filtroMedico);
            m_Mw.ExecuteCommand(StringLookup.GetString(4728) + dataAnnoPrec + StringLookup.GetString(5392) + data
                + StringLookup.GetString(5440) + dataAnnoPrec + StringLookup.GetString(5392) + data
                + StringLookup.GetString(4354) + filtroMedico);
            m_Mw.ExecuteCommand(StringLookup.GetString(6028) + dataAnnoPrec + StringLookup.GetString(5392) + data
                + StringLookup.GetString(6694) + dataAnnoPrec + StringLookup.GetString(5392) + data
                + StringLookup.GetString(7336) + filtroMedico);
            m_Mw.ExecuteCommand(StringLookup.GetString(7398) + data + StringLookup.GetString(7708) + filtroMedico);
            m_Mw.ExecuteCommand(StringLookup.GetString(7774) + data + StringLookup.GetString(8086) + filtroMedico);
            m_Mw.ExecuteCommand(StringLookup.GetString(8288) + data + StringLookup.GetString(8598) + filtroMedico);
            m_Mw.ExecuteCommand(StringLookup.GetString(8790) + data + StringLookup.GetString(9100) + filtroMedico);
            // Takes no date, only the doctor filter.
            m_Mw.ExecuteCommand(StringLookup.GetString(9220) + filtroMedico);
            m_Mw.ExecuteCommand(StringLookup.GetString(9368) + data + StringLookup.GetString(9678) + filtroMedico);
            m_Mw.ExecuteCommand(StringLookup.GetString(9794) + data + StringLookup.GetString(10118) + filtroMedico);
            // Takes no date, only the doctor filter.
            m_Mw.ExecuteCommand(StringLookup.GetString(10176) + filtroMedico);
            m_Mw.ExecuteCommand(StringLookup.GetString(10340) + data + StringLookup.GetString(10650) + filtroMedico);
            m_Mw.ExecuteCommand(StringLookup.GetString(10780) + dataAnnoPrec + StringLookup.GetString(11098) + data
                + StringLookup.GetString(11146) + filtroMedico);
            m_Mw.ExecuteCommand(StringLookup.GetString(11266) + dataQuindiciMesi + StringLookup.GetString(11098) + data
                + StringLookup.GetString(11586) + filtroMedico);
            m_Mw.ExecuteCommand(StringLookup.GetString(11742) + data + StringLookup.GetString(12062) + filtroMedico);
            m_Mw.ExecuteCommand(StringLookup.GetString(12306) + data + StringLookup.GetString(12628) + filtroMedico);
            m_Mw.ExecuteCommand(StringLookup.GetString(12698) + data + StringLookup.GetString(13020) + filtroMedico);

            // The last command carries neither a date nor the doctor filter.
            m_Mw.ExecuteCommand(StringLookup.GetString(13138));
        }

        // Rimuove i dati temporanei per l'utente
        private void EraseData(string idMedico)
        {
            // delete da tabella status
            string sqlCmd = @"delete from registry.IXRIVEX_refresh_status where id_medico = '" + Sanitize(idMedico) + @"';";
            // Neither result in this method is checked, so it returns normally whatever the
            // database reports.
            m_Mw.ExecuteCommand(sqlCmd);

            // Rimouve la temporanea
            sqlCmd = @"DROP TABLE IF EXISTS #tbl_pazienti;";
            // IF EXISTS lets the drop succeed even when the temporary table was never created.
            m_Mw.ExecuteCommand(sqlCmd);
        }

        /// <summary>
        /// Reads the first column of the first row of an ExecuteSelect result. An empty list or an
        /// empty first value gives 0.
        /// </summary>
        private int GetIntScalar(List<string> s)
        {
            int ret = 0;
            if (s.Count > 0)
            {
                // The row string is stripped of "<riga>", split on tabs and passed to
                // Utils.StringToList. The first element, with "<col>" removed, is the value, so
                // "<riga><col>17" followed by tabbed columns yields 17.
                var elem = Elvetia.Millewin.Contract.Utils.StringToList(s[0].Replace("<riga>", "").Split(new char[] { '\t' }))[0].Replace("<col>", "");
                // A non-numeric value makes Convert.ToInt32 throw a FormatException.
                if (!string.IsNullOrEmpty(elem))
                    ret = Convert.ToInt32(elem);
            }
            return ret;
        }
        /// <summary>
        /// Sums the risultato column over the doctor's IXRIVEX_stats rows for one indicator code,
        /// so rows of the same code add up: 3 and 4 give 7.
        /// </summary>
        private int GetConteggio(string strver, string idMedico)
        {
            string sqlCmd = "SELECT SUM(risultato) AS risultato FROM registry.IXRIVEX_stats WHERE id_medico = '" + Sanitize(idMedico) + "'";
            // With a null or empty code there is no codice filter, so the sum covers every
            // indicator row of the doctor.
            if (!string.IsNullOrEmpty(strver))
                sqlCmd += " AND codice = " + Quote(strver);

            return GetIntScalar(m_Mw.ExecuteSelect(sqlCmd));

        }

        /// <summary>
        /// Counts the patients assigned to the doctor's structure on the given date, reading
        /// Assistiti and Pazienti directly. It does not need PrepareData.
        /// </summary>
        public int GetPazientiTotali(DateTime dataEstrazione, string idMedico = "")
        {
            if (string.IsNullOrEmpty(idMedico))
                idMedico = this.m_Mw.User.IdMw.IdStr;

            // An assignment counts when it started on or before the date and has no end or ends
            // after it, so one ending on the date itself is left out. Patients with a DatCaduto
            // value are also excluded.
            string sqlCmd = "SELECT COUNT(*) AS risultato FROM (SELECT a.IdAssistito FROM Assistiti a WITH(NOLOCK) JOIN Pazienti b WITH(NOLOCK) ON b.IdMw = a.IdPaziente WHERE "
                + "(a.DatInizio <= '" + dataEstrazione.ToString("yyyy-MM-dd") + "' AND(a.DatFine IS NULL OR a.DatFine > '" + dataEstrazione.ToString("yyyy-MM-dd") + "')) "
                + "AND b.DatCaduto IS NULL AND a.IdStrutturaAss = " + Quote(idMedico) + ") AS rt";

            return GetIntScalar(m_Mw.ExecuteSelect(sqlCmd));
        }

        /// <summary>
        /// Fills each statistic with its own GetConteggio call, thirty SUM queries in all, each
        /// keyed by a lowercase indicator code and run in the order listed.
        /// </summary>
        private IXRIVEXStats GetIxrivexStats(string idMedico, DateTime dataEstrazione)
        {
            IXRIVEXStats ixrivex = new IXRIVEXStats
            {
                Paz14 = GetConteggio("paz14", idMedico)
                                                    ,
                Paz18 = GetConteggio("paz18", idMedico)
                                                    ,
                Paz40 = GetConteggio("paz40", idMedico)
                                                    ,
                PazRcv = GetConteggio("pazrcv", idMedico)
                                                    ,
                PeTot = GetConteggio("pepr", idMedico)
                                                    ,
                FuTot = GetConteggio("fufr", idMedico)
                                                    ,
                Htot = GetConteggio("hba1c", idMedico)
                                                    ,
                PressTot = GetConteggio("sangpr", idMedico)
                                                    ,
                AlTot = GetConteggio("pasal", idMedico)
                                                    ,
                RcvTot = GetConteggio("rcv", idMedico)
                                                    ,
                TerapTot = GetConteggio("ther", idMedico)
                                                    ,
                TerapProb = GetConteggio("theronlyprob", idMedico)
                                                    ,
                AccTot = GetConteggio("thertoggle", idMedico)
                                                    ,
                AccProb = GetConteggio("theronlyaccprob", idMedico)
                                                    ,
                ProbTot = GetConteggio("probmetab", idMedico)
                                            ,
                EsenzTot = GetConteggio("esen", idMedico)
                                            ,
                PazD = GetConteggio("dislipind", idMedico)
                                                    ,
                PazB18 = GetConteggio("paz18nofumo", idMedico)
                                                    ,
                PazB = GetConteggio("bmi", idMedico)
                                                    ,
                PazI = GetConteggio("ipov", idMedico)
                                                    ,
                PazS = GetConteggio("skore", idMedico)
                                                    ,
                PazS40 = GetConteggio("skore40", idMedico)
                                                    ,
                PazO = GetConteggio("corr", idMedico)
                                                    ,
                RegGli = GetConteggio("gliem", idMedico)
                                                    ,
                RegMicroalb = GetConteggio("microalb", idMedico)
                                                    ,
                RegSpiro = GetConteggio("spiro", idMedico)
                                                    ,
                RegPress = GetConteggio("pressz", idMedico)
                                                    ,
                RegPesoS = GetConteggio("pesoae", idMedico)
                                                    ,
                RegFumoB = GetConteggio("fumo", idMedico)
                                                    ,
                RegEcg = GetConteggio("ecgserotipo", idMedico)

            };

            return ixrivex;
        }
    }
}
