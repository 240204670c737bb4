/*
 * Wraps a COM object created from a ProgID and calls its methods by late binding through
 * Type.InvokeMember. Each instance call swallows exceptions and falls back to an empty string or
 * an empty list, so callers see a failure only as missing data. The list methods split the
 * pipe-separated, lowercased COM result into rows. The static overload opens one wrapper in a
 * using block, reads the expiring rows, asks the same instance for each project's description, and
 * turns the rows into ProjectInfo objects. Dispose releases the COM reference when the using block
 * ends.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace LicenseManager
{
    public class GestoreProgetti : IDisposable
    {
        /// <summary>
        /// Both fields stay null when the ProgID is not registered or creation fails, because the
        /// constructor swallows the exception; every later InvokeMember call then throws
        /// NullReferenceException inside its own try block and returns an empty result.
        /// </summary>
        Type ole_gestoreprogettiType;
        Object ole_gestoreprogetti;

        public GestoreProgetti()
        {
            try
            {
                ole_gestoreprogettiType = System.Type.GetTypeFromProgID("GestoreProgetti.clsGestoreProgetti");
                ole_gestoreprogetti = Activator.CreateInstance(ole_gestoreprogettiType);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Passes the tax code and the license code to the COM method and returns its string
        /// result; returns an empty string if the call throws.
        /// </summary>
        public String setLicenseKey(string codicefiscale,string codicelicenza)
        {
            String ret = string.Empty;
            Object[] parameters = new Object[] { codicefiscale, codicelicenza };

            try
            {
                ret = (string)ole_gestoreprogettiType.InvokeMember("setLicenseKey", System.Reflection.BindingFlags.InvokeMethod, null, ole_gestoreprogetti, parameters);
            }
            catch
            {
            }
            return ret;
        }

        public List<string> GetListaProgettiInScadenza(string nomeprogetto, string codicefiscale, int ngiorni)
        {
            // The COM method receives four arguments in this order: project name, codicefiscale in
            // both the second and third position, then the day count.
            Object[] parameters = new Object[] { nomeprogetto, codicefiscale, codicefiscale, ngiorni };
            string projectlist = string.Empty;
            try
            {
                projectlist = (string)ole_gestoreprogettiType.InvokeMember("getListaProgettiInScadenza", System.Reflection.BindingFlags.InvokeMethod, null, ole_gestoreprogetti, parameters);
            }
            catch
            {
            }
            
            List<string> rows = new List<string>();
            // Rows are lowercased before splitting, so later name comparisons must use lowercase
            // text. A null or empty result gives an empty list rather than one empty row; a result
            // such as "a||b" still yields an empty middle row.
            if(!string.IsNullOrEmpty(projectlist))
            { 
                rows.AddRange(projectlist.ToLower().Split('|'));
            }
            return rows;
        }
        public List<string> GetListaProgetti(string nomeprogetto,string codicefiscale)
        {
            Object[] parameters = new Object[] { nomeprogetto, codicefiscale, codicefiscale };
            string projectlist = string.Empty;
            try
            {
                projectlist = (string)ole_gestoreprogettiType.InvokeMember("getListaProgetti", System.Reflection.BindingFlags.InvokeMethod, null, ole_gestoreprogetti, parameters);
            }
            catch
            {
            }

            List<string> rows = new List<string>();
            if (!string.IsNullOrEmpty(projectlist))
            {
                rows.AddRange(projectlist.ToLower().Split('|'));
            }
            return rows;
        }
        /// <summary>
        /// Release errors are ignored, and the field is nulled in any case, so later calls on this
        /// instance fail inside their catch blocks and return empty values.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Marshal.ReleaseComObject(ole_gestoreprogetti);
            }
            catch { }
            ole_gestoreprogetti = null;
        }
        public String GetDescrizioneLicenza(string projName)
        {
            // Asks the COM project info for the "Description" key of the named project; returns an
            // empty string on any error.
            Object[] parameters = new Object[] { projName, "Description" };
            string descrizione = string.Empty;

            try
            {
                descrizione = (string)ole_gestoreprogettiType.InvokeMember("getInfoProgetto", System.Reflection.BindingFlags.InvokeMethod, null, ole_gestoreprogetti, parameters);
            }
            catch
            {
            }
            return descrizione;

        }

        /// <summary>
        /// Builds the list of projects for the "Millewin" product. Any row that passes the window
        /// filter is returned, except "integrazione_millegpg" rows. All "integrazione_millebridge"
        /// rows are merged into one entry, and other projects are returned only if their day count
        /// is at most ngiorni. Conversion errors in a row are not caught here, so they leave
        /// through the using block and reach the caller.
        /// </summary>
        public static List<ProjectInfo> GetListaProgettiInScadenza(string codicefiscale, Int32 ngiorni, Int32 day_to_start_check_license, Int32 days_license_invalid)
        {

            List<ProjectInfo> lstprojects = new List<ProjectInfo>();
            using (GestoreProgetti gestoreprogetti = new GestoreProgetti())
            {
                // The COM call is given 32767 as its day argument, and the caller's ngiorni is
                // applied locally further down.
                var res = gestoreprogetti.GetListaProgettiInScadenza("Millewin", codicefiscale, 32767);
                Int32 n_day;
                ProjectInfo pi_integ_millebridge = null;
                foreach (string riga in res)
                {
                    // A row is expected as name#code#date#days. Empty rows and rows without
                    // exactly four fields are skipped.
                    var row = new string[] { };
                    if (!string.IsNullOrEmpty(riga))
                    {
                        row = riga.Split('#');

                    }
                    if (row.Length == 4)
                    {
                        // Convert.ToInt32 throws FormatException on non-numeric text, which ends
                        // the whole method.
                        n_day = Convert.ToInt32(row[3]);
                        // Keeps rows whose day count is not below minus days_license_invalid. For
                        // example, with days_license_invalid 30, a row at -20 gives 10 and is
                        // kept, while a row at -31 gives -1 and is dropped.
                        if (days_license_invalid + n_day >= 0)
                        {
                            String name = row[0];
                            // Codes are left-padded with zeros to three characters, so "7" becomes
                            // "007"; longer codes are left unchanged.
                            String code = row[1].PadLeft(3, '0');
                            // Convert.ToDateTime parses the date with the current culture.
                            DateTime exp_date = Convert.ToDateTime(row[2]);

                            if (row[0].ToLower() != "integrazione_millegpg")
                            {
                                var prj_description = gestoreprogetti.GetDescrizioneLicenza(name);
                                if (row[0].ToLower() == "integrazione_millebridge")
                                {
                                    if (pi_integ_millebridge == null)
                                    {
                                        // The five-argument constructor computes Status against
                                        // the default threshold of 14. Setting the property on the
                                        // next line does not recompute Status.
                                        pi_integ_millebridge = new ProjectInfo(name, code, prj_description, exp_date, n_day);
                                        pi_integ_millebridge.NumDayBeforeExpiredDateForChekLicenzeAvaibility = n_day;
                                    }

                                    // Later rows replace only ExpiredDate and the threshold
                                    // property when their date is later. Expired,
                                    // DayAfterOrBeforeExpiderDate and Status keep the values taken
                                    // from the first row.
                                    if (pi_integ_millebridge.ExpiredDate < exp_date)
                                    {
                                        pi_integ_millebridge.ExpiredDate = exp_date;
                                        pi_integ_millebridge.NumDayBeforeExpiredDateForChekLicenzeAvaibility = n_day;
                                    }
                                }
                                else
                                {
                                    // For example, with ngiorni 30, a project 10 days from expiry
                                    // (10) or already expired (-5) is added, and one 40 days away
                                    // is not.
                                    if (n_day <= ngiorni)
                                    {
                                        ProjectInfo project = new ProjectInfo(name, code, prj_description, exp_date, n_day, day_to_start_check_license);
                                        lstprojects.Add(project);
                                    }
                                }
                            }
                        }
                    }
                }
                // The merged entry is appended once, after all the other projects.
                if (pi_integ_millebridge!=null)
                {
                    lstprojects.Add(pi_integ_millebridge);
                }

            }

            return lstprojects;

        }

    }
}
