/*
 * Reads and writes clinical-record data for the host application through two channels. One is SQL
 * text built here and run by ExecuteSelect, ExecuteSelectLarge or ExecuteCommand. The other is
 * object and command calls on the millepat connection and on the milleapp host, which is created
 * and connected on first use. Where _backEnd is set, the professional lookups and the barcode
 * check go through back-end adapters instead of millepat. The exemption-code mappings and the
 * young-doctor and black-list checks are static wrappers that validate their arguments and then
 * delegate to DAO_BASE.RGRegole. Patient-bound actions first select the patient on millepat and
 * then act on that selection, and string values placed in SQL literals pass through EscapeSql.
 */
using Beans;
using Beans.Interface;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using MilleBridge;
using Elvetia.Millewin.Contract;
using Utils = Elvetia.Millewin.Contract.Utils;
using Elvetia.Security;

using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Utility;

namespace DAO.Millewin
{
    public partial class Millewin : IMillewin
    {
        #region DAMA

        /// <summary>
        /// Returns cart_immagini rows attached to cart_impegnative for one user, or for all users
        /// when user_id is null. Rows whose ora is '99:99' are left out.
        /// </summary>
        public List<cart_immagini> GetCartImmagini(IdMwUser user_id)
        {
            // If millepat is not yet connected, it is opened here and chiudi records that. Only a
            // connection opened by this method is closed at the end, and an already open
            // connection is left as found.
            bool chiudi = false;
            if (!millepat.IsConnected)
            {
                chiudi = true;
                millepat.Init("", "", false);
            }

            // A null user_id adds no condition. Otherwise the IdStr form of the id is compared as
            // a quoted literal, with its quotes doubled by EscapeSql.
            string filter_user_id = user_id == null ? string.Empty : (" AND userid ='" + EscapeSql(user_id.IdStr) + "'");

            String query = "SELECT codice,data_upd,time_last,ora,rowid,userid,tabella,indirizzo,numero,note,tipo,dati " +
                "FROM cart_immagini " +
                "WHERE tabella = 'cart_impegnative'" + filter_user_id + " AND ora <> '99:99'";

            // These names follow the same order as the selected columns, and the rows below are
            // read back by these names.
            var fields = new string[] { "codice", "data_upd", "time_last", "ora", "rowid", "userid", "tabella", "indirizzo", "numero", "note", "tipo", "dati" };

            var dtb = ExecuteSelect(query, fields);
            var cart_immagini_list = new List<cart_immagini>();

            foreach (DataRow dr in dtb.Rows)
            {
                cart_immagini item = new cart_immagini();

                item.codice = dr["codice"] as string;
                // Convert.ToDateTime and Convert.ToInt32 throw on a database NULL, so a NULL in
                // data_upd, time_last or numero ends the whole read with an exception. The string
                // fields use as and simply become null.
                item.data_upd = Convert.ToDateTime(dr["data_upd"]);
                item.time_last = Convert.ToDateTime(dr["time_last"]);
                item.Ora = dr["ora"] as string;
                item.dati = dr["dati"] as string;
                item.indirizzo = dr["indirizzo"] as string;
                item.note = dr["note"] as string;
                item.numero = Convert.ToInt32(dr["numero"]);
                item.rowid = dr["rowid"] as string;
                item.tabella = dr["tabella"] as string;
                item.time_last = Convert.ToDateTime(dr["time_last"]);
                item.tipo = dr["tipo"] as string;
                item.userIdMw = IdMwUser.GetIdMw(dr["userid"] as string);

                cart_immagini_list.Add(item);
            }

            // Closes only a connection that this method opened above.
            if (chiudi) millepat.Disconnetti();

            return cart_immagini_list;
        }

        /// <summary>
        /// Lists links between users and doctors. The two inner joins keep only rows where both
        /// ut_code and fi_medi match users whose parola is neither NULL nor empty.
        /// </summary>
        public List<Figura> GetListaFigure()
        {
            var query = "SELECT ut_code, fi_medi, fi_funz, figure.data_upd, figure.time_last " +
                "FROM figure " +
                "INNER JOIN users as u1 ON figure.ut_code=u1.userid " +
                "INNER JOIN users as u2 ON figure.fi_medi =u2.userid " +
                "WHERE  (u1.parola != '' AND u1.parola is not NULL AND u2.parola != '' AND u2.parola is not NULL) ";

            var fields = new string[] { "ut_code", "fi_medi", "fi_funz", "data_upd", "time_last" };
            var dtb = ExecuteSelect(query, fields);
            var lista_figure = new List<Beans.Figura>();

            foreach (DataRow dr in dtb.Rows)
            {
                Beans.Figura item = new Beans.Figura();

                item.CodiceUtente = IdMwUser.GetIdMw(dr["ut_code"] as string);
                item.CodiceMedico = IdMwUser.GetIdMw(dr["fi_medi"] as string);
                // as DateTime? yields null for a database NULL instead of throwing.
                item.DataUpd = dr["data_upd"] as DateTime?;
                item.TimeLast = dr["time_last"] as DateTime?;
                switch (dr["fi_funz"] as string)
                {
                    case "X":
                        item.TipoUtente = TipoUtente.Professionista;
                        break;
                    case "C":
                        item.TipoUtente = TipoUtente.AssociatoACall;
                        break;
                    case "I":
                        item.TipoUtente = TipoUtente.AssociatoACall;
                        break;
                    case "T":
                        item.TipoUtente = TipoUtente.Associante;
                        break;
                    case "S":
                        item.TipoUtente = TipoUtente.Sostituto;
                        break;
                }
                lista_figure.Add(item);
            }

            return lista_figure;
        }

        #endregion

        /// <summary>
        /// Each call builds a new TransCod over the given file, and nothing is cached here.
        /// </summary>
        public ITransCod GetTransCod(string TranscodFile)
        {
            return new Transcod.TransCod(TranscodFile);
        }

        /// <summary>
        /// With a back-end, the professional is read through MillepatPorting; otherwise
        /// GetProfessionistaMillepat reads it.
        /// </summary>
        public User GetProfessionista(IdMwUser idMw)
        {
            if (_backEnd != null)
                return MillepatPorting.GetProfessionista(idMw, _backEnd);
            return GetProfessionistaMillepat(idMw);
        }

        /// <summary>
        /// Never returns null. An empty fiscal code, or one with no matching professional, gives a
        /// new, empty User, so callers must check its fields rather than the reference.
        /// </summary>
        public User GetProfessionistaByCf(string cfProfessionista)
        {
            User utente = new User();
            if (!string.IsNullOrEmpty(cfProfessionista))
            {
                var iidmw = GetIdMwProfessionistaByCodiceFiscale(cfProfessionista);
                if (iidmw != null)
                    utente = GetProfessionista(iidmw);
            }
            return utente;
        }

        /// <summary>
        /// Resolves a fiscal code to a professional id. On the back-end path, a user that isn't
        /// found leads to an empty string being passed to IdMwUser.GetIdMw. On the millepat path,
        /// an empty code returns null.
        /// </summary>
        public IdMwUser GetIdMwProfessionistaByCodiceFiscale(string cfProfessionista)
        {
            IdMwUser iidmw = null;
            // With a back-end the porting layer reads the users table, as GetProfessionista does.
            if (_backEnd != null && !string.IsNullOrEmpty(cfProfessionista))
                return IdMwUser.GetIdMw(new MilleBridge.Adapter.UserAdapter(_backEnd).GetUserFromCF(cfProfessionista)?.IdMw.IdStr ?? "");
            if (!string.IsNullOrEmpty(cfProfessionista))
            {
                var id_prof = this.millepat.NewObject("i_professionista", "");
                string filtro = "filtro_codice_fiscale=" + cfProfessionista;
                // Carica returns the number of matches, and only exactly one match is accepted.
                // Zero matches, or several professionals sharing this fiscal code, give null.
                if (Convert.ToInt32(this.millepat.Carica(id_prof, filtro, "")) == 1)
                {
                    iidmw = IdMwUser.GetIdMw(this.millepat.LeggiAttributo(id_prof, "id"));
                }
                else
                {
                    iidmw = null;
                }
                // The i_professionista object is released on both outcomes, match or no match.
                this.millepat.DestroyObject(id_prof);
            }
            return iidmw;
        }

        /// <summary>
        /// Loads the professional by hex id, then resolves each id in its '|'-separated
        /// lista_titolari_associanti_id attribute through GetProfessionista. A null id or no match
        /// gives an empty list.
        /// </summary>
        public List<Beans.User> GetListaAssocianti(IdMwUser id)
        {
            var res = new List<Beans.User>();
            // The object is created before the null check, so the single DestroyObject at the end
            // covers every path.
            var prof_id = this.millepat.NewObject("i_professionista", "");
            if (id != null)
            {
                string filtro = "userid=" + id.IdEsa;
                if (Convert.ToInt32(this.millepat.Carica(prof_id, filtro, "")) > 0)
                {
                    // An attribute such as "A|B|" splits into A, B and an empty entry; the empty
                    // entry is skipped below.
                    foreach (var item in Utils.StringToList(this.millepat.LeggiAttributo(prof_id, "lista_titolari_associanti_id").Split('|')))
                    {
                        if (!string.IsNullOrEmpty(item))
                        {
                            var prof = GetProfessionista(IdMwUser.GetIdMw(item));
                            res.Add(prof);
                        }
                    }
                }
            }
            this.millepat.DestroyObject(prof_id);
            return res;
        }

        /// <summary>
        /// Reads the file version of millepat.exe in the application base directory.
        /// FileVersionInfo throws if the file is missing, and the Version constructor throws if
        /// FileVersion is null or not in dotted numeric form.
        /// </summary>
        private Version GetMillePatVersion()
        {
            var directory = AppDomain.CurrentDomain.BaseDirectory;
            var fileInfo = FileVersionInfo.GetVersionInfo(Path.Combine(directory, "millepat.exe"));
            return new Version(fileInfo.FileVersion);
        }

        /// <summary>
        /// Wraps the raw patient id as IdMwPatient; the overload below passes its hex form to
        /// millepat along with the request rowid.
        /// </summary>
        public void AbortImpegnativa(string idPaziente, string rowidImpegnativa)
        {
            Beans.Interface.IIdMw iIdMw = new Beans.IdMwPatient(idPaziente);
            AbortImpegnativa(iIdMw, rowidImpegnativa);
        }

        public void AbortImpegnativa(IIdMw idPaziente, string rowidImpegnativa)
        {
            this.millepat.AbortImpegnativa(idPaziente.IdEsa, rowidImpegnativa);
        }

        /// <summary>
        /// Maps a booklet exemption code to the program's code for a region. Both arguments are
        /// required, and an empty one throws ArgumentNullException before RGRegole is called. The
        /// RGRegole result is turned into a managed string.
        /// </summary>
        public unsafe static string codice_esenzione_libretto_to_mw(string cod_ese_libretto, string codice_regione)
        {
            string res = string.Empty;
            if (string.IsNullOrEmpty(cod_ese_libretto))
            {
                throw new ArgumentNullException("cod_ese_libretto", "Codice esenzione vuoto");
            }
            if (string.IsNullOrEmpty(codice_regione))
            {
                throw new ArgumentNullException("codice_regione", "Codice regione vuoto");
            }
            return new string(DAO_BASE.RGRegole.codice_esenzione_libretto_to_mw(cod_ese_libretto, codice_regione));
        }

        /// <summary>
        /// Regional-to-program mapping. An empty or null asl_medico is passed on as an empty string
        /// rather than rejected, and cod_ese_mw is passed as an empty string.
        /// </summary>
        public unsafe static string codice_esenzione_regionale_to_millewin(string cod_ese_reg, string codice_regione, string asl_medico)
        {
            string res = string.Empty;
            if (string.IsNullOrEmpty(cod_ese_reg))
            {
                throw new ArgumentNullException("cod_ese_mw", "Codice esenzione vuoto");
            }
            if (string.IsNullOrEmpty(codice_regione))
            {
                throw new ArgumentNullException("codice_regione", "Codice regione vuoto");
            }
            if (string.IsNullOrEmpty(asl_medico))
            {
                asl_medico = "";
            }
            var cod_ese_mw = "";
            return new string(DAO_BASE.RGRegole.codice_esenzione_reg_to_mw(cod_ese_reg, codice_regione, asl_medico, cod_ese_mw));
        }

        /// <summary>
        /// Program-to-regional mapping, with the same argument rules as the regional-to-program
        /// mapping: the exemption code and region are required, and asl_medico defaults to an empty
        /// string.
        /// </summary>
        public unsafe static string codice_esenzione_millewin_to_regionale(string cod_ese_naz, string codice_regione, string asl_medico)
        {
            string res = string.Empty;
            if (string.IsNullOrEmpty(cod_ese_naz))
            {
                throw new ArgumentNullException("cod_ese_naz", "Codice esenzione vuoto");
            }
            if (string.IsNullOrEmpty(codice_regione))
            {
                throw new ArgumentNullException("codice_regione", "Codice regione vuoto");
            }
            if (string.IsNullOrEmpty(asl_medico))
            {
                asl_medico = "";
            }
            return new string(DAO_BASE.RGRegole.codice_esenzione_mw_to_reg(cod_ese_naz, codice_regione, asl_medico));
        }

        /// <summary>
        /// Managed-string variant of the mapping. It returns the value of the mapping above as a
        /// managed string.
        /// </summary>
        public static string codice_esenzione_millewin_to_regionale_s(string cod_ese, string codice_regione, string asl_medico)
        {
            string res = string.Empty;
            string cod_ese_reg = string.Empty;
            if (string.IsNullOrEmpty(cod_ese))
            {
                throw new ArgumentNullException("cod_ese", "Codice esenzione vuoto");
            }
            if (string.IsNullOrEmpty(codice_regione))
            {
                throw new ArgumentNullException("codice_regione", "Codice regione vuoto");
            }
            if (string.IsNullOrEmpty(asl_medico))
            {
                asl_medico = "";
            }
            // The arguments are checked here and again in the called method, so both entry points
            // reject the same inputs.
            return codice_esenzione_millewin_to_regionale(cod_ese, codice_regione, asl_medico);
        }

        /// <summary>
        /// Asks RGRegole whether the fiscal code is on the young-doctor list for this activation
        /// code. A result above zero gives true; zero or below gives false. Although the return
        /// type is nullable, each path sets true or false, and empty arguments throw instead.
        /// </summary>
        public static bool? IsMedicoGiovane(string codice_fiscale, string codice_attivazione)
        {
            bool? res = null;
            if (string.IsNullOrEmpty(codice_fiscale))
            {
                throw new ArgumentNullException("codice_fiscale", "Codice fiscale vuoto");
            }
            if (string.IsNullOrEmpty(codice_attivazione))
            {
                throw new ArgumentNullException("codice_attivazione", "Codice attivazione vuoto");
            }
            if (DAO_BASE.RGRegole.get_in_giovani_s(IntPtr.Zero, codice_attivazione, codice_fiscale) > 0)
            {
                res = true;
            }
            else
            {
                res = false;
            }
            return res;
        }

        /// <summary>
        /// Same contract as IsMedicoGiovane, but the check is made against the black list through
        /// get_in_bl_s.
        /// </summary>
        public static bool? IsInBlackList(string codice_fiscale, string codice_attivazione)
        {
            bool? res = null;
            if (string.IsNullOrEmpty(codice_fiscale))
            {
                throw new ArgumentNullException("codice_fiscale", "Codice fiscale vuoto");
            }
            if (string.IsNullOrEmpty(codice_attivazione))
            {
                throw new ArgumentNullException("codice_attivazione", "Codice attivazione vuoto");
            }
            if (DAO_BASE.RGRegole.get_in_bl_s(IntPtr.Zero, codice_attivazione, codice_fiscale) > 0)
            {
                res = true;
            }
            else
            {
                res = false;
            }
            return res;
        }

        /// <summary>
        /// Builds the option key for a professional. The current user (this.User), matched by
        /// IdEsa, keeps the plain name; any other professional gets the name prefixed with their
        /// fiscal code and an underscore, e.g. option stampa for fiscal code CF1 becomes
        /// CF1_stampa. A professional with no IdMw yields an empty string.
        /// </summary>
        public string GetNomeOpzioneEventualmentePrefissatoConProfessionista(User professionista, string nome_opzione)
        {
            if (professionista.IdMw == null)
                return string.Empty;
            else
                return professionista.IdMw.IdEsa.Equals(this.User.IdMw.IdEsa) ? nome_opzione : (professionista.CodiceFiscale + "_" + nome_opzione);
        }

        /// <summary>
        /// Returns an empty string without reading any option when no key can be built.
        /// </summary>
        public string GetOpzioneConNomeEventualmentePrefissatoConProfessionista(User professionista, string nome_opzione, Beans.TipoOpzione tipo)
        {
            var nomeOpzione = GetNomeOpzioneEventualmentePrefissatoConProfessionista(professionista, nome_opzione);
            if (!string.IsNullOrEmpty(nomeOpzione))
                return GetOpzione(tipo, nomeOpzione);
            else
                return string.Empty;
        }

        /// <summary>
        /// Returns false, and writes nothing, when no key can be built. Otherwise it writes the
        /// option and returns true once SetOpzione has been called.
        /// </summary>
        public bool SetOpzioneConNomeEventualmentePrefissatoConProfessionista(User professionista, string nome_opzione, Beans.TipoOpzione tipo, string valore)
        {
            var nomeOpzione = GetNomeOpzioneEventualmentePrefissatoConProfessionista(professionista, nome_opzione);
            if (!string.IsNullOrEmpty(nomeOpzione))
            {
                SetOpzione(tipo, nomeOpzione, valore);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Chooses whose name the certificate is issued in. An Associante user issues in their own
        /// name. Any other user issues in the titolare's name, or gets null when the titolare has
        /// no IdMw.
        /// </summary>
        public User GetIntestatarioCertificatoByUserAndTitolare(User user, User titolare)
        {
            bool associante = user.Tipo == TipoUtente.Associante;
            bool esisteTitolare = titolare.IdMw != null;

            if (!associante)
            {
                if (!esisteTitolare)
                    return null;

                return titolare;
            }
            else
                return user;

        }

        /// <summary>
        /// Checks whether any request id starts with the first 12 characters of BarCode. BarCode
        /// must have at least 12 characters, or Substring throws ArgumentOutOfRangeException.
        /// Without a back-end the count comes through ExecuteSelect; with one, it comes from a
        /// MilleDbStorage scalar that the using block disposes.
        /// </summary>
        public bool EsisteBarCodeInDB(string BarCode)
        {
            bool bExixst;

            string sSQL = " SELECT COUNT(*) "
                        + " FROM   CART_IMPEGNATIVE "
                        + " WHERE  ID_IMP LIKE '"+ EscapeSql(BarCode.Substring(0,12)) + "%'";

            if (_backEnd == null)
            {
                // Names the single COUNT(*) column so its value can be read back from the first
                // row.
                const string field = "numero_impegnative";
                bExixst = Convert.ToInt16(ExecuteSelect(sSQL, new[] { field }).Rows[0][field]) > 0;
            }
            else
            {
                using (MilleDbStorage milledb = new MilleDbStorage(_backEnd))
                {
                    bExixst = (Convert.ToInt16(milledb.ScalarExecute(sSQL)) > 0);
                }

            }
            return bExixst;
        }

        /// <summary>
        /// Returns the fiscal codes of the user's patients who are out of active care: registration
        /// revoked on or before today, deceased, or with pa_convenzione 'L'. Patients with a NULL
        /// or empty fiscal code are excluded in the query.
        /// </summary>
        public List<string> GetListaCodiciFiscaliPazientiDaNonModificarePerUtente(string user_id)
        {
            var res = new List<string>();

            var query = "select pazienti.codice_fiscale " +
                " FROM pazienti " +
                " inner join nos_002 on pazienti.codice = nos_002.codice " +
                " where " +
                " pazienti.codice_fiscale IS NOT NULL AND " +
                " pazienti.codice_fiscale <>'' AND " +
                " nos_002.pa_medi='" + EscapeSql(user_id) + "' " +
                " and ( ( not(nos_002.pa_drevoca is null) AND nos_002.pa_drevoca <= today() ) " +
                "  OR (not( pazienti.decesso is null ))" +
                "  OR (coalesce( pazienti.pa_convenzione,'') = 'L')" +
                "  ) ";

            // The one field name labels the only selected column, and rows are read back by it.
            var fields = new string[] { "codice_fiscale_paziente" };

            // The text returned by ExecuteSelectLarge is turned into a DataTable by
            // GetDataTableFromListofString using the names above.
            var dtb = GetDataTableFromListofString(ExecuteSelectLarge(query), fields);

            foreach (DataRow dr in dtb.Rows)
            {
                if (!dr.IsNull("codice_fiscale_paziente"))
                {
                    var cod_fis = (string)dr["codice_fiscale_paziente"];

                    res.Add(cod_fis);
                }
            }

            return res;
        }

        /// <summary>
        /// Lists 'b' or 'B' exemptions for the user's patients who are still in active care. The
        /// conditions are the exact complement of those in
        /// GetListaCodiciFiscaliPazientiDaNonModificarePerUtente. Rows are ordered by patient code,
        /// then by sigla_si descending.
        /// </summary>
        public List<Beans.Esenzione> GetListaEsenzioniSuPazientiPerUtente(string user_id)
        {
            var query = "select cart_paz_ese.codice, cart_paz_ese.rowid, dese, dscdese, cod_ese, numese, motese, sigla_si, cp_code " +
                " FROM cart_paz_ese " +
                " inner join nos_002 on cart_paz_ese.codice = nos_002.codice " +
                " inner join pazienti on pazienti.codice = nos_002.codice " +
                " where nos_002.pa_medi='" + EscapeSql(user_id) + "' and " +
                " ( sigla_si = 'b' or sigla_si = 'B') " +
                " and ( nos_002.pa_drevoca is null OR nos_002.pa_drevoca > today() ) " +
                "  AND pazienti.decesso is null " +
                "  AND coalesce( pazienti.pa_convenzione,'') <> 'L' " +
                " order by cart_paz_ese.codice, sigla_si desc";

            // These names follow the order of the nine selected columns: codice pairs with
            // id_paziente_mw, dese with data_rilascio, and cp_code with codice_icd9_cm.
            var fields = new string[] { "id_paziente_mw", "id_esenzione_mw", "data_rilascio", "data_scadenza", "codice_mw_esenzione", "numero_esenzione", "nome_esenzione", "codice_mw_tipo_esenzione", "codice_icd9_cm" };

            var dtb = GetDataTableFromListofString(ExecuteSelectLarge(query), fields);

            var res = new List<Beans.Esenzione>();

            foreach (DataRow dr in dtb.Rows)
            {
                if (!dr.IsNull("id_esenzione_mw"))
                {
                    Beans.Esenzione esenzione = new Beans.Esenzione();
                    var codice_pazienteS = (string)dr["id_paziente_mw"];
                    // A patient code that IdMwPatient rejects with an exception is kept as an
                    // IdMwGeneric instead, so the row is not dropped.
                    try
                    {
                        esenzione.IdPazienteMw = new IdMwPatient(codice_pazienteS);
                    }
                    catch
                    {
                        esenzione.IdPazienteMw = new IdMwGeneric(codice_pazienteS);
                    }
                    esenzione.Id = (string)dr["id_esenzione_mw"];

                    DateTime d_rilascio;
                    // Dates are parsed from their text form. A NULL or unparsable value leaves
                    // DataRilascio or DataScadenza unset rather than failing the row.
                    if (!dr.IsNull("data_rilascio") && DateTime.TryParse(dr["data_rilascio"].ToString(), out d_rilascio))
                    {
                        esenzione.DataRilascio = d_rilascio;
                    }

                    DateTime d_scadenza;
                    if (!dr.IsNull("data_scadenza") && DateTime.TryParse(dr["data_scadenza"].ToString(), out d_scadenza))
                    {
                        esenzione.DataScadenza = d_scadenza;
                    }

                    // Each optional text field is copied only when it is not NULL, so absent
                    // values keep the defaults of new Esenzione.
                    if (!dr.IsNull("codice_mw_esenzione"))
                    {
                        esenzione.Codice = (string)dr["codice_mw_esenzione"];
                    }
                    if (!dr.IsNull("numero_esenzione"))
                    {
                        esenzione.Numero = (string)dr["numero_esenzione"];
                    }
                    if (!dr.IsNull("nome_esenzione"))
                    {
                        esenzione.Nome = (string)dr["nome_esenzione"];
                    }
                    if (!dr.IsNull("codice_mw_tipo_esenzione"))
                    {
                        esenzione.Sigla = (string)dr["codice_mw_tipo_esenzione"];
                    }
                    if (!dr.IsNull("codice_icd9_cm"))
                    {
                        esenzione.Icd9 = (string)dr["codice_icd9_cm"];
                    }
                    res.Add(esenzione);
                }
            }
            return res;
        }

        /// <summary>
        /// Returns a '|'-delimited string of hex-encoded codice||cod_ese values. It covers the
        /// user's patients holding any code in the '|'-separated listaEsenzioni whose sigla_si is
        /// not a lowercase letter.
        /// </summary>
        public string GetListaPazientiConEsenzioniAttive(string user_id, string listaEsenzioni)
        {
            var res = string.Empty;

            // String.Split always returns at least one element, so the IN list below is always
            // built. An empty listaEsenzioni gives IN (''), and a null one throws
            // NullReferenceException.
            var pais_esenzione = listaEsenzioni.Split('|');

            var query = " SELECT codice || cod_ese ";
            query += " FROM cart_paz_ese ";
            query += " WHERE codice in (SELECT codice FROM nos_002 WHERE pa_medi= '" + EscapeSql(user_id) + "') ";
            if (pais_esenzione.Length > 0)
            {
                query += " AND cod_ese IN (";
                foreach (var pai_esenzione in pais_esenzione)
                {
                    query += "'" + EscapeSql(pai_esenzione) + "',";
                }
                // Drops the trailing comma, so 'A','B', becomes 'A','B' before the closing
                // parenthesis.
                query = query.Remove(query.Length - 1, 1);
                query += ")";
            }
            // ASCII codes up to 96 exclude the lowercase letters (97 to 122). Rows that
            // DisattivaEsenzioni has marked 'b' are therefore left out, while 'B' rows remain.
            query += " AND ASCII(sigla_si) <= 96 ";
            using (StringReader reader = new StringReader(this.millepat.sql_dump_large_string("", query)))
            {
                // The leading '|' plus one after each line gives |h1|h2| for two rows, and just |
                // when nothing matches, so every entry has a delimiter on both sides.
                res += "|";
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Quotes in the dump output are stripped before hex encoding.
                    var hexLine = line.Replace("\"", "").StringToHex();
                    res += hexLine + "|";
                }
            }

            return res;
        }

        /// <summary>
        /// Returns the patients with an accertamento of code ac_code recorded by user_id,
        /// optionally narrowed to one patient. Each distinct patient code is hex-encoded and then
        /// loaded with its own GetPaziente call.
        /// </summary>
        public List<Beans.Paziente> GetListaPazientiConAccertamento(string user_id, string ac_code, string paziente_id)
        {
            var res = new List<Beans.Paziente>();
            var query = " SELECT DISTINCT codice ";
            query += " FROM cart_accert ";
            query += " WHERE userid = " + Quote(user_id) + " AND ac_code = " + Quote(ac_code);

            if (!string.IsNullOrEmpty(paziente_id))
            {
                query += " AND codice = " + Quote(paziente_id);
            }

            var lista = this.millepat.sql_dump_large_string("", query);
            var hexIds = new List<string>();
            using (StringReader reader = new StringReader(lista))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var hexId = line.Replace("\"", "").StringToHex();
                    hexIds.Add(hexId);
                }
            }

            // One GetPaziente call per id, so the cost grows with the number of matching patients.
            foreach (string item in hexIds)
            {
                Beans.Paziente p = GetPaziente(item);

                res.Add(p);
            }
            return res;
        }

        /// <summary>
        /// Deactivates exemptions of the user's patients by setting sigla_si to lowercase 'b' and
        /// stamping time_last and data_upd with now(). GetListaPazientiConEsenzioniAttive filters
        /// out that lowercase value.
        /// </summary>
        public bool DisattivaEsenzioni(string user_id, List<Beans.Esenzione> listaEsenzioni)
        {
            var query = "UPDATE cart_paz_ese " +
                "SET sigla_si = 'b', " +
                "time_last = now(), " +
                "data_upd = now()";

            query += " WHERE cart_paz_ese.codice IN " +
                    "(select cart_paz_ese.codice " +
                    "from cart_paz_ese " +
                    "inner join nos_002 on cart_paz_ese.codice = nos_002.codice " +
                    "where nos_002.pa_medi = '" + EscapeSql(user_id) + "') ";

            // With an empty list no rowid filter is added, so the update hits every exemption row
            // of every patient of this user, not none.
            if (listaEsenzioni.Count > 0)
            {
                query += " AND cart_paz_ese.rowid IN (";
                foreach (var esenzione in listaEsenzioni)
                {
                    query += "'" + EscapeSql(esenzione.Id) + "',";
                }

                query = query.Remove(query.Length - 1, 1);
                query += ")";

            }

            // The commit is sent only when the update reports success. A failed update returns
            // false without a commit from here.
            var res = ExecuteCommand(query);
            if (res)
            {
                ExecuteCommand("commit");
            }

            return res;
        }

        /// <summary>
        /// Wraps the raw id as IdMwPatient and delegates to the interface overload.
        /// </summary>
        public void InserisciAvviso(string idPaziente, string avviso)
        {
            Beans.Interface.IIdMw iIdMw = new Beans.IdMwPatient(idPaziente);
            InserisciAvviso(iIdMw, avviso);
        }

        /// <summary>
        /// The patient is selected first, and InserisciAvviso takes no patient id, so these two
        /// calls must stay in this order.
        /// </summary>
        public void InserisciAvviso(IIdMw idPaziente, string avviso)
        {
            this.millepat.SelectSingleLight(idPaziente.IdEsa);
            this.millepat.InserisciAvviso(avviso);
        }

        /// <summary>
        /// Same select-then-act order as InserisciAvviso, but the message goes to the diary
        /// instead.
        /// </summary>
        public void InserisciDescrizioneInDiario(IIdMw idPaziente, string messaggio)
        {
            this.millepat.SelectSingleLight(idPaziente.IdEsa);
            this.millepat.InserisciDescrizioneInDiario(messaggio);
        }

        public void InserisciInRegistro(bool selezionaPaziente, string idPaziente, string registro)
        {
            Beans.Interface.IIdMw iIdMw = new Beans.IdMwPatient(idPaziente);
            InserisciInRegistro(selezionaPaziente, iIdMw, registro);
        }
        /// <summary>
        /// With selezionaPaziente false, the registry entry applies to whatever patient millepat
        /// already has selected, so the caller must have selected it earlier.
        /// </summary>
        public void InserisciInRegistro(bool selezionaPaziente, IIdMw idPaziente, string registro)
        {
            if (selezionaPaziente)
            {
                this.millepat.SelectSingleLight(idPaziente.IdEsa);
            }
            this.millepat.InserisciInRegistro(registro);
        }

        public void RimuoviDaRegistro(bool selezionaPaziente, string idPaziente, string registro)
        {
            Beans.Interface.IIdMw iIdMw = new Beans.IdMwPatient(idPaziente);
            RimuoviDaRegistro(selezionaPaziente, iIdMw, registro);
        }

        /// <summary>
        /// Same selection rule as InserisciInRegistro: without selezionaPaziente, the removal acts
        /// on the patient already selected on millepat.
        /// </summary>
        public void RimuoviDaRegistro(bool selezionaPaziente, IIdMw idPaziente, string registro)
        {
            if (selezionaPaziente)
            {
                this.millepat.SelectSingleLight(idPaziente.IdEsa);
            }
            this.millepat.RimuoviDaRegistro(registro);
        }

        /// <summary>
        /// Converts each raw id to IdMwPatient and sends them all through the batching overload.
        /// </summary>
        public bool InserisciAvvisoSuiPazienti(List<string> idPazienti, string messaggio)
        {
            var lIIdMw = new List<IIdMw>();
            foreach (var item in idPazienti)
            {
                lIIdMw.Add(new Beans.IdMwPatient(item));
            }
            return InserisciAvvisoSuiPazienti(lIIdMw, messaggio);
        }

        /// <summary>
        /// Sends the notice in batches of 500 '|'-terminated hex ids. iRunner is compared before it
        /// is incremented, so the 500th id triggers a send: 1200 ids go out as 500, 500 and 200. An
        /// empty list sends nothing and returns true. A null or empty reply returns false at once,
        /// and batches already sent stay sent.
        /// </summary>
        public bool InserisciAvvisoSuiPazienti(List<IIdMw> idPazienti, string messaggio)
        {
            string pazienti_list = "";
            string res = string.Empty;
            int iRunner = 1;
            foreach (var id_paziente in idPazienti)
            {
                pazienti_list += id_paziente.IdEsa + "|";
                if (iRunner++ == 500)
                {
                    iRunner = 1;
                    res = this.millepat.InserisciAvvisoPerCodicePazienti(pazienti_list, messaggio);
                    pazienti_list = "";
                    if (res == null || res == "")
                        return false;
                }
            }
            // Sends whatever is left after the last full batch.
            if (pazienti_list.Length > 0)
            {
                res = this.millepat.InserisciAvvisoPerCodicePazienti(pazienti_list, messaggio);
                if (res == null || res == "")
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Wraps the raw id as IdMwPatient and delegates to the interface overload.
        /// </summary>
        public int SetCurrentPatient(string idPaziente)
        {
            IIdMw iIdMw = new Beans.IdMwPatient(idPaziente);
            return SetCurrentPatient(iIdMw);
        }

        /// <summary>
        /// Creates the host object on first use and connects it with the stored credentials. If it
        /// is still not connected, -1 is returned without trying to select the patient.
        /// </summary>
        public int SetCurrentPatient(IIdMw idPaziente)
        {
            if (milleapp == null)
            {
                milleapp = new MilleApp();
            }
            if (!milleapp.isConnected)
            {
                milleapp.Connetti(mwUsername, mwPassword);
            }
            if (milleapp.isConnected)
            {
                return milleapp.SetCurrentPatient(idPaziente.IdEsa);
            }
            return -1;
        }
        /// <summary>
        /// Same connect-on-demand pattern; an empty string means the host could not be reached.
        /// </summary>
        public string GetUserAttribute(string attribute)
        {
            if (milleapp == null)
            {
                milleapp = new MilleApp();
            }
            if (!milleapp.isConnected)
            {
                milleapp.Connetti(mwUsername, mwPassword);
            }
            if (milleapp.isConnected)
            {
                return milleapp.GetUserAttribute(attribute);
            }
            return string.Empty;
        }

        /// <summary>
        /// Passes the figure XML to the host for reloading; -1 means the host could not be reached.
        /// </summary>
        public int ReloadSubstitution(string xmlUserFigure)
        {
            if (milleapp == null)
            {
                milleapp = new MilleApp();
            }
            if (!milleapp.isConnected)
            {
                milleapp.Connetti(mwUsername, mwPassword);
            }
            if (milleapp.isConnected)
            {
                return milleapp.ReloadSubstitution(xmlUserFigure);
            }
            return -1;
        }

        /// <summary>
        /// Calls Restore before selecting the patient and destination tab. On any exception,
        /// milleapp is replaced, reconnected and the selection retried once; an exception from that
        /// retry reaches the caller. Returns -1 only when the first connection attempt fails.
        /// </summary>
        public int SetCurrentPatient(IIdMw idPaziente, string tab_di_destinazione)
        {
            if (milleapp == null)
            {
                milleapp = new MilleApp();
            }
            if (!milleapp.isConnected)
            {
                milleapp.Connetti(mwUsername, mwPassword);
            }
            int ret;
            if (milleapp.isConnected)
            {
                try
                {
                    milleapp.Restore();
                    ret = milleapp.SetCurrentPatient(idPaziente.IdEsa, tab_di_destinazione);
                }
                catch (Exception e)
                {
                    milleapp = new MilleApp();
                    milleapp.Connetti(mwUsername, mwPassword);
                    ret = milleapp.SetCurrentPatient(idPaziente.IdEsa, tab_di_destinazione);
                }

            }
            else
            {
                return -1;
            }
            return ret;
        }


        /// <summary>
        /// Sends a message or action to the host and retries once on a freshly created and
        /// connected MilleApp after an exception. Returns -1 when the first connection attempt
        /// fails.
        /// </summary>
        public int AddMessaggioAzioneVisual(string messaggioOAzione, string idPerMittente, string subIdPerMittente)
        {
            if (milleapp == null)
            {
                milleapp = new MilleApp();
            }
            if (!milleapp.isConnected)
            {
                milleapp.Connetti(mwUsername, mwPassword);
            }
            int ret;
            if (milleapp.isConnected)
            {
                try
                {
                    ret = milleapp.AddMessaggioAzioneVisual(messaggioOAzione, idPerMittente, subIdPerMittente);
                }
                catch (Exception e)
                {
                    milleapp = new MilleApp();
                    milleapp.Connetti(mwUsername, mwPassword);
                    ret = milleapp.AddMessaggioAzioneVisual(messaggioOAzione, idPerMittente, subIdPerMittente);
                }
            }
            else
            {
                return -1;
            }
            return ret;
        }

        /// <summary>
        /// Modal counterpart of AddMessaggioAzioneVisual, with the same connection handling and
        /// single retry.
        /// </summary>
        public int AddMessaggioAzioneVisualModal(string messaggioOAzione, string idPerMittente, string subIdPerMittente)
        {
            if (milleapp == null)
            {
                milleapp = new MilleApp();
            }
            if (!milleapp.isConnected)
            {
                milleapp.Connetti(mwUsername, mwPassword);
            }
            int ret;
            if (milleapp.isConnected)
            {
                try
                {
                    ret = milleapp.AddMessaggioAzioneVisualModal(messaggioOAzione, idPerMittente, subIdPerMittente);
                }
                catch (Exception e)
                {
                    milleapp = new MilleApp();
                    milleapp.Connetti(mwUsername, mwPassword);
                    ret = milleapp.AddMessaggioAzioneVisualModal(messaggioOAzione, idPerMittente, subIdPerMittente);
                }
            }
            else
            {
                return -1;
            }
            return ret;
        }

        /// <summary>
        /// Same connect and single-retry handling as AddMessaggioAzioneVisual, applied to the
        /// importer status refresh.
        /// </summary>
        public int RefreshMilleImporterStatus()
        {
            if (milleapp == null)
            {
                milleapp = new MilleApp();
            }
            if (!milleapp.isConnected)
            {
                milleapp.Connetti(mwUsername, mwPassword);
            }
            int ret;
            if (milleapp.isConnected)
            {
                try
                {
                    ret = milleapp.RefreshMilleImporterStatus();
                }
                catch (Exception e)
                {
                    milleapp = new MilleApp();
                    milleapp.Connetti(mwUsername, mwPassword);
                    ret = milleapp.RefreshMilleImporterStatus();
                }
            }
            else
            {
                return -1;
            }
            return ret;
        }

        /// <summary>
        /// Forwards a SISS connection status to the host only when it differs from the last status
        /// seen. The stored status is updated before the configuration check, so the change is
        /// recorded even when the setting is off. In that case, and for a repeated status, 0 is
        /// returned; -1 means the host could not be reached.
        /// </summary>
        public int RefreshSISSConnectionStatus(string sSissStatus)
        {
            int ret = 0;

            if (!sSissPreviousConnectionStatus.Equals(sSissStatus))
            {
                sSissPreviousConnectionStatus = sSissStatus;

                // The mw_gate setting SISS_check_connection_status is read as a logical value; a
                // missing resource becomes an empty string before string2logic.
                if (Utility.GenericUtils.string2logic(ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "SISS_check_connection_status", "030")?.ToString() ?? ""))
                {
                    SissConnectionStatus($"Millewin.RefreshSISSConnectionStatus -> start");

                    if (milleapp == null)
                    {
                        milleapp = new MilleApp();
                    }
                    if (!milleapp.isConnected)
                    {
                        milleapp.Connetti(mwUsername, mwPassword);
                    }
                    if (milleapp.isConnected)
                    {
                        try
                        {
                            ret = milleapp.RefreshSISSConnectionStatus(sSissStatus);
                        }
                        catch (Exception e)
                        {
                            milleapp = new MilleApp();
                            milleapp.Connetti(mwUsername, mwPassword);
                            ret = milleapp.RefreshSISSConnectionStatus(sSissStatus);
                        }
                    }
                    else
                    {
                        ret = -1;
                    }
                    SissConnectionStatus($"Millewin.RefreshSISSConnectionStatus -> end");
                }
                else
                {
                    ret = 0;
                }
            }
            else
            {
                SissConnectionStatus("Millewin.RefreshSISSConnectionStatus: same status - " + sSissStatus + " ");
            }

            return ret;
        }

        /// <summary>
        /// Same connect-on-demand pattern; an empty string means the host could not be reached.
        /// </summary>
        public string ForzaControlloMessaggi()
        {
            if (milleapp == null)
            {
                milleapp = new MilleApp();
            }
            if (!milleapp.isConnected)
            {
                milleapp.Connetti(mwUsername, mwPassword);
            }
            if (milleapp.isConnected)
            {
                return milleapp.ForzaControlloMessaggi();
            }
            return "";
        }

        /// <summary>
        /// Asks the host to reload its printer configuration; an empty string means the host could
        /// not be reached.
        /// </summary>
        public string ForzaRiletturaConfigurazioneStampanti()
        {
            if (milleapp == null)
            {
                milleapp = new MilleApp();
            }
            if (!milleapp.isConnected)
            {
                milleapp.Connetti(mwUsername, mwPassword);
            }
            if (milleapp.isConnected)
            {
                return milleapp.ReloadPrintersConfiguration();
            }
            return "";
        }

        /// <summary>
        /// Forwards Restore to the host; an empty string means the host could not be reached.
        /// </summary>
        public string MWRestore()
        {
            if (milleapp == null)
            {
                milleapp = new MilleApp();
            }
            if (!milleapp.isConnected)
            {
                milleapp.Connetti(mwUsername, mwPassword);
            }
            if (milleapp.isConnected)
            {
                return milleapp.Restore();
            }
            return "";
        }

        /// <summary>
        /// Asks the host to process files from the receiving manager; -1 means the host could not
        /// be reached.
        /// </summary>
        public int ProcessaFileDaGestoreRicezione()
        {
            if (milleapp == null)
            {
                milleapp = new MilleApp();
            }
            if (!milleapp.isConnected)
            {
                milleapp.Connetti(mwUsername, mwPassword);
            }
            if (milleapp.isConnected)
            {
                return milleapp.ProcessaFileDaGestoreRicezione();
            }
            return -1;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. l'ora
        /// becomes l''ora. A null value stays null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
