/*
 * Builds and reads back patient records for guest (ospite) users in a local medical database. It
 * creates guest users and their figure links, turns a Cartella_Completa XML document into row
 * arrays for each table, and serialises them to JSON that freenetCreaPaziente returns compressed
 * in base 64. The generated patient code, the requesting and guest user ids, the timestamp taken
 * at construction and the lazily loaded transcoding data all live in instance fields.
 * freenetCreaPaziente must set these before the leggi* readers run, and a second import on the
 * same instance overwrites them. Other methods query the same database, each on its own
 * connection, for incremental sync JSON (rows changed after a release time), the XTAC template
 * row, risk categories, problems and guest-user deletion.
 */
using Beans;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using Utility;
using Eu.Teltaza.MilleCommons.Beans;
using CoreBusiness.rgregole;
using MilleBridge;
using MilleBridge.DBModel;

namespace FreenetCli
{
	/// <summary>
	/// Data-access class built on BaseDao helpers such as CreateConnection and AddParameter. The
	/// user ids, the patient code and the now timestamp are written by freenetCreaOspite or
	/// freenetCreaPaziente. The row builders that follow read those same fields rather than taking
	/// them as parameters.
	/// </summary>
	internal class MilleDbStorageFreenet : BaseDao, IDisposable
	{
		/// <summary>
		/// The three static loggers start as the class-type logger and are replaced by named
		/// loggers in every constructor call, so all instances share whichever loggers the latest
		/// construction set.
		/// </summary>
		private static ILog logger = LogManager.GetLogger(typeof(FreenetCli));
		private static ILog responselogger = LogManager.GetLogger(typeof(FreenetCli));
		private static ILog requestlogger = LogManager.GetLogger(typeof(FreenetCli));
		/// <summary>
		/// Connection used by freenetInsertUser and freenetInsertFigureOspite. Only
		/// freenetCreaOspite assigns it, so those two helpers need that assignment to have happened
		/// on a still-open connection.
		/// </summary>
		private DbConnection connection;
		/// <summary>
		/// Transcoder created on first use in leggiAccertamenti for the region's resource, then
		/// reused for every later exam row built by this instance.
		/// </summary>
		private OTranscod otra;
		/// <summary>
		/// Requester and guest ids, written by freenetCreaOspite and freenetCreaPaziente. They are
		/// read by the SQL in freenetInsertFigureOspite and by the userid column of every row built
		/// here.
		/// </summary>
		private string userid_richiedente = string.Empty;
		private string userid_ospite = string.Empty;
		/// <summary>
		/// Patient code generated in freenetCreaPaziente. Every leggi* reader copies it into the
		/// codice column, so it must be set before they run.
		/// </summary>
		private string pazientecodice = string.Empty;
		DBConnectionParams cnn_parameters;
		/// <summary>
		/// Taken once at construction and reused as data_upd, time_last and the default open date,
		/// so all rows built by one instance carry the same timestamp.
		/// </summary>
		DateTime now = DateTime.Now;
		/// <summary>
		/// XML transcoding table parsed from the optional trascod setting in freenetCreaPaziente.
		/// trovaCodiceMw queries it, and it stays null when the setting is absent or empty.
		/// </summary>
		private XmlDocument xdoc_tasco;
		/// <summary>
		/// Region code read in the constructor. It is used for exemption conversion, the transcoder
		/// resource name and risk-category filtering.
		/// </summary>
		private string codiceregione = string.Empty;
		/// <summary>
		/// Transcoding type resolved from xdoc_tasco on the first successful trovaCodiceMw lookup
		/// and kept afterwards; while it is empty, each call tries to resolve it again.
		/// </summary>
		private string tipo_cod_mw = string.Empty;
		/// <summary>
		/// Static cache of risk categories loaded from the native table. It is shared by all
		/// instances and filled once, using the region filter of the instance that filled it.
		/// </summary>
		private static Dictionary<string, string> categorie_rischio = new Dictionary<string, string>();

		/// <summary>
		/// Per-instance cache from municipality name to ISTAT code. Null results are cached too, so
		/// a repeated name costs one adapter query.
		/// </summary>
		private Dictionary<string,string> codicicomuni = new Dictionary<string,string>();

		/// <summary>
		/// Native lookup returning a pointer to a single-byte string for a named column (valore) of
		/// row tipo in a named table. GetCategoriaRischio copies it at once with new
		/// string(sbyte*).
		/// </summary>
		[DllImport("millecab.dll", CallingConvention = CallingConvention.StdCall)]
		private static unsafe extern sbyte* millecab_get_item_string([MarshalAs(UnmanagedType.LPStr)] string parametro, Int32 tipo, [MarshalAs(UnmanagedType.LPStr)] string valore);

		/// <summary>
		/// Native row count of a named table, used as the loop bound when reading risk categories.
		/// </summary>
		[DllImport("millecab.dll", CallingConvention = CallingConvention.StdCall)]
		private static extern Int32 millecab_row_count([MarshalAs(UnmanagedType.LPStr)] string nometabella);

		/// <summary>
		/// Besides storing the connection parameters, opens a short-lived MilleDbStorage to fetch
		/// the region code, so construction already needs a reachable database.
		/// </summary>
		public MilleDbStorageFreenet(DBConnectionParams _cnn_parameters) : base(_cnn_parameters)
		{
			logger = LogManager.GetLogger("FreenetCli", "FreenetCliNetLogger");
			responselogger = LogManager.GetLogger("FreenetCli", "FreenetCliNetResponseLogger");
			requestlogger = LogManager.GetLogger("FreenetCli", "FreenetCliNetRequestLogger");
			cnn_parameters = _cnn_parameters;
			using (var storage = new MilleDbStorage(cnn_parameters))
			{
				codiceregione = storage.GetRecuperaCodiceRegione();
			}
		}

		/// <summary>
		/// Creates a guest user and its figure rows on one connection with a transaction. The ids
		/// are stored in fields first because freenetInsertFigureOspite reads them instead of
		/// taking parameters. The returned count comes from the figure insert, not from the user
		/// insert.
		/// </summary>
		public int freenetCreaOspite(users utente_richiedente, users utente_ospite)
		{
			logger.Debug("Creazione nuovo utente ospite ");

			userid_ospite = utente_ospite.userid;
			userid_richiedente = utente_richiedente.userid;

			using (DbConnection connection = CreateConnection())
			{
				using (DbTransaction transaction = connection.BeginTransaction())
				{
					// The using-scoped connection is published in the field so the two insert
					// helpers run on it; once this method returns, the field refers to a disposed
					// connection.
					this.connection = connection;
					freenetInsertUser(utente_ospite);
					int resultInsert = freenetInsertFigureOspite();
					transaction.Commit();
					return resultInsert;
				}
			}
		}

		/// <summary>
		/// Updates name and surname of the user with the given userid on a fresh connection and
		/// returns the affected row count, 0 when no user matches.
		/// </summary>
		public int freenetUpdateNomeUser(string nome, string cognome, string userid)
		{
			using (DbConnection connection = CreateConnection())
			{
				using (DbCommand command = connection.CreateCommand())

				{
					string sql = @"UPDATE users 
 set nomeuser = @nomeuser, cognomeuser=@cognomeuser 
 where userid = @userid ";

					AddParameter(command, "@nomeuser",DbType.String, nome);
					AddParameter(command, "@cognomeuser",DbType.String, cognome);
					AddParameter(command, "@userid",DbType.String, userid);

					command.CommandText = sql;
					command.CommandType = CommandType.Text;
					command.Prepare();
					return command.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Inserts one users row on the shared connection field, taking every column straight from
		/// the bean with no defaulting here.
		/// </summary>
		private Int32 freenetInsertUser(users utente)
		{
			using (DbCommand command = connection.CreateCommand())
			{
				string sql = @"INSERT INTO users 
(
	datalog, datapass , nomepass , nomeuser ,userid, 
    tipo_utente, 
    ut_cf,
	data_upd, 
    time_last,sono_ospite ,   mw_attivazione , 
	time_accesso 
) 
VALUES 
(@datalog, @datapass, @nomepass, @nomeuser,@userid , 
       @tipo_utente ,
       @ut_cf , 
	@data_upd , 
       @time_last , @sono_ospite ,   @mw_attivazione, 
       @time_accesso 
)";
				// aggiungi parametri a connection
				AddParameter(command, "@datalog",DbType.DateTime, utente.datalog);
				AddParameter(command, "@datapass",DbType.DateTime, utente.datapass);
				AddParameter(command, "@nomepass",DbType.String, utente.nomepass);
				AddParameter(command, "@nomeuser",DbType.String, utente.nomeuser);
				AddParameter(command, "@userid",DbType.String, utente.userid);

            AddParameter(command, "@tipo_utente",DbType.String, utente.tipo_utente);
               AddParameter(command, "@ut_cf",DbType.String, utente.ut_cf);
				AddParameter(command, "@data_upd",DbType.DateTime, utente.data_upd);
				AddParameter(command, "@time_last",DbType.DateTime, utente.time_last);
				AddParameter(command, "@sono_ospite",DbType.String, utente.sono_ospite);
				AddParameter(command, "@mw_attivazione",DbType.String, utente.mw_attivazione);
				AddParameter(command, "@time_accesso",DbType.DateTime, utente.time_accesso);
				command.CommandText = sql;
				command.CommandType = CommandType.Text;
				command.Prepare();
				return command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Inserts the guest's figure rows in one INSERT ... SELECT. Each of the requester's figure
		/// rows, except the requester's own ut_code, is copied with fi_medi switched to the guest,
		/// plus a 'T' row linking the guest to itself and an 'S' row linking requester to guest.
		/// UNION drops duplicate tuples. Example: requester R with rows (A,R,x) and (R,R,y) and
		/// guest G gives (A,G,x), (G,G,T) and (R,G,S).
		/// </summary>
		public int freenetInsertFigureOspite()
		{
			using (DbCommand command = connection.CreateCommand())
			{
				string sql = @"insert into figure
( ut_code, fi_medi, fi_funz, data_upd, time_last )
 select ut_code, @ospite, fi_funz, @now, @now from figure where fi_medi = @richiedente
 and ut_code !=  @richiedente 
 union
 select @ospite , @ospite, 'T', @now, @now
 union
 select  @richiedente, @ospite, 'S', @now, @now

 ";

				AddParameter(command, "@ospite",DbType.String, userid_ospite);
				AddParameter(command, "@richiedente",DbType.String, userid_richiedente);
				// One timestamp parameter fills both data_upd and time_last of every inserted row.
				AddParameter(command, "@now",DbType.DateTime, DateTime.Now);
				command.CommandText = sql;
				command.CommandType = CommandType.Text;
				command.Prepare();
				return command.ExecuteNonQuery();
			}
		}

		/// <returns>Restituisce un base 64 in formato ZIP del json</returns>
		public string freenetCreaPaziente(
			string userid_richiedente, 
			string userid_ospite,String cfospite, XmlDocument doc , ref string patientid, string codiceregione, string idcartella,string versione)
		{
            
			// The steps run in a fixed order. The method sets the user ids, rejects a fiscal code
			// already imported for a guest user, fills the pazienti and nos_002 rows and generates
			// the patient code, also returned through patientid. It then loads the trascod table
			// and runs the readers, which depend on pazientecodice and the ids. Any exception is
			// rethrown as a new Exception whose message is the original one prefixed with the
			// method name.
			try
			{
				this.userid_ospite = userid_ospite;
				this.userid_richiedente = userid_richiedente;
				// Only the first PAZIENTE is read. If there is none, node_pazienti is null and the
				// first GetValueFromNode call throws, which surfaces through the outer catch.
				XmlNode node_pazienti = doc.SelectSingleNode("//Cartella_Completa/Elenco_pazienti/PAZIENTE");
				pazienti paziente = new pazienti();
				nos_002 jnos_002 = new nos_002();

				paziente.codice_fiscale = GetValueFromNode(node_pazienti, "PERSONA/codice_fiscale");

				if (string.IsNullOrEmpty(paziente.codice_fiscale) )
				{
					throw new Exception("ERR_Codice Fiscale non definito nei dati ");
				}

				//Controllo se il paz ha gia dati scaricato inviato
				var filter = Elvetia.SqlFilter.Criterion.Restrictions.Eq("codice_fiscale", DbType.String, paziente.codice_fiscale);
				using (var storage = new MilleDbStorage(cnn_parameters))
				{
					var c = storage.SearchPatient(filter , -1);
					bool esisteNos002 = false;
					// A patient counts as already imported when its pa_medi is the userid of a
					// guest user. esisteNos002 ORs this over all matches, so one match is enough
					// to throw below. The guest list is reloaded for each patient found.
					foreach (var n in c)
					{
						var codpaz = n.pa_medi;
						var users = storage.LoadUsersOspiti(null);
						var presente = false;
						foreach (var user in users)
						{
							if (user.userid.Equals(codpaz))
							{
								presente  = true;
								break;
							}
						}
						esisteNos002 |= presente;
					}
					if (esisteNos002)
					{
						throw new Exception( string.Format("il paziente con codice fiscale {0} è stato già scaricato in precedenza", paziente.codice_fiscale));
					}
				}

				paziente.cognome = GetValueFromNode(node_pazienti, "PERSONA/cognome");
				paziente.nome = GetValueFromNode(node_pazienti, "PERSONA/nome_persona");
				paziente.sesso = GetValueFromNode(node_pazienti, "PERSONA/sesso");
				var data = GetValueFromNode(node_pazienti, "PERSONA/NASCITA/data_evento");
				paziente.nascita = getDataYYYY_MM_DD(data);
				// Upper-cased so the same municipality name hits one key in the GetCodiceMwComune
				// cache.
				paziente.comune_di_nascita = GetValueFromNode(node_pazienti, "PERSONA/NASCITA/comune")?.ToUpper();
				paziente.provincia_nascita = GetValueFromNode(node_pazienti, "PERSONA/NASCITA/sigla_provincia");

				//CodiceRegione+CodGgg+CodiceComune (......da convertire se no usa comune e lo ricerve)
				if( !string.IsNullOrEmpty(paziente.comune_di_nascita))
				{
					// The birth municipality code comes from a name lookup and is null when no
					// municipality matches.
					var codiceMwComune = GetCodiceMwComune(paziente.comune_di_nascita,cnn_parameters);
					paziente.codice_comune_nasc = codiceMwComune;
				}
				// decisione dell'id paziente
				pazientecodice = Deda32W0.GeneratePatientCode();
				paziente.codice = pazientecodice;
				paziente.data_open = now;
				paziente.data_upd = now;
				paziente.time_last = now;
				paziente.userid = userid_richiedente;
				paziente.pa_convenzione = "S";
				jnos_002.codice = pazientecodice;
				patientid = pazientecodice;

				var valore = GetValueFromNode(node_pazienti, "PERSONA/RESIDENZA/INDIRIZZO/via_piazza");
				// normalizza cuts to the column width and turns an empty value into null; for
				// example, a 30-character street keeps its first 25 characters.
				jnos_002.resid_indi = normalizza(valore, 25);

				valore = GetValueFromNode(node_pazienti, "PERSONA/RESIDENZA/INDIRIZZO/comune")?.ToUpper();
				jnos_002.comu_resid = normalizza(valore, 35);
				valore = GetValueFromNode(node_pazienti, "PERSONA/RESIDENZA/INDIRIZZO/codice_comune_istat");
				jnos_002.resid_codice = normalizza(valore, 6);
				// The ISTAT code from the XML wins. Only when it is absent but a municipality name
				// is present is the code looked up by name; the domicile below follows the same
				// rule.
				if (!string.IsNullOrEmpty(jnos_002.comu_resid) && string.IsNullOrEmpty(jnos_002.resid_codice))
				{
					var codiceMwComune = GetCodiceMwComune(jnos_002.comu_resid, cnn_parameters);
					jnos_002.resid_codice = codiceMwComune;
				}

				valore = GetValueFromNode(node_pazienti, "PERSONA/RESIDENZA/INDIRIZZO/cap");
				jnos_002.resid_cap = normalizza(valore, 5);
				valore = GetValueFromNode(node_pazienti, "PERSONA/RESIDENZA/INDIRIZZO/sigla_provincia");
				jnos_002.resid_pro = normalizza(valore, 2);
				valore = GetValueFromNode(node_pazienti, "PERSONA/RESIDENZA/INDIRIZZO/numero_civico");
				// The house number keeps 2 characters, so "123" is stored as "12".
				jnos_002.resid_civico = normalizza(valore, 2);
				//domicilio
				valore = GetValueFromNode(node_pazienti, "PERSONA/DOMICILIO/INDIRIZZO/via_piazza");
				jnos_002.pa_ind = normalizza(valore, 25);

				valore = GetValueFromNode(node_pazienti, "PERSONA/DOMICILIO/INDIRIZZO/comune")?.ToUpper();
				jnos_002.pa_cit = normalizza(valore, 35);
				valore = GetValueFromNode(node_pazienti, "PERSONA/DOMICILIO/INDIRIZZO/codice_comune_istat");
				jnos_002.pa_cit_codice = normalizza(valore, 6);
				if (!string.IsNullOrEmpty(jnos_002.pa_cit) && string.IsNullOrEmpty(jnos_002.pa_cit_codice))
				{
					var codiceMwComune = GetCodiceMwComune(jnos_002.pa_cit, cnn_parameters);
					jnos_002.pa_cit_codice = codiceMwComune;
				}

				valore = GetValueFromNode(node_pazienti, "PERSONA/DOMICILIO/INDIRIZZO/cap");
				jnos_002.pa_cap = normalizza(valore, 5);
				valore = GetValueFromNode(node_pazienti, "PERSONA/DOMICILIO/INDIRIZZO/sigla_provincia");
				jnos_002.pa_pro = normalizza(valore, 2);
				valore = GetValueFromNode(node_pazienti, "PERSONA/DOMICILIO/INDIRIZZO/numero_civico");
				jnos_002.domi_civico = normalizza(valore, 2);
//ASL_DI_ASSISTENZA/ASL
				var usl_code = GetValueFromNode(node_pazienti, "ASL_DI_ASSISTENZA/ASL/codice_asl");
				// The ASL code is cut to three characters according to its length. Lengths 4 or 7
				// and more keep the first three, 5 keeps characters from index 2 and 6 keeps the
				// last three; 1 to 3 characters, or empty, stay unchanged. Example: "120201"
				// becomes "201" and "12345" becomes "345".
				int nLength = string.IsNullOrEmpty(usl_code) ? 0 : usl_code.Length;
				if(nLength >= 7 || nLength == 4)
				{
					usl_code = usl_code.Substring(0, 3);
				}

				// nLength still holds the original length, so this branch cannot re-cut a code
				// already shortened above.
				if (nLength == 5)
				{
					usl_code = usl_code.Substring(2, 3);
				}
				else if (nLength == 6)
				{
					usl_code = usl_code.Substring(3, 3);
				}

				var usl_pro = GetValueFromNode(node_pazienti, "ASL_DI_ASSISTENZA/ASL/sigla_provincia");
				jnos_002.pa_usl_pro = usl_pro;


				jnos_002.pa_usl = usl_code;

				// pa_medi is the guest id, which is exactly the link the duplicate check above
				// looks for on later imports of the same fiscal code.
				jnos_002.pa_medi = userid_ospite;
				jnos_002.userid = userid_richiedente;
				jnos_002.data_open = now;
				jnos_002.data_upd = now;
				jnos_002.time_last = now;
				jnos_002.rowid = MilleBridgeUtility.getUid6();

				jnos_002.email = GetValueFromNode(node_pazienti, "PERSONA/email");
				jnos_002.tel_cell = GetValueFromNode(node_pazienti, "PERSONA/cellulare");
				jnos_002.pa_tel = normalizza(GetValueFromNode(node_pazienti, "PERSONA/TELEFONO/numero_telefono"),26);

				jnos_002.pa_uslcode = normalizza(GetValueFromNode(node_pazienti, "codice_sanitario"),16);

				valore = GetValueFromNode(node_pazienti, "mmg_data_scelta");
				// Choice and revocation dates are assigned only when they parse; otherwise the
				// fields keep the values the new bean started with.
				DateTime? datatmp = getDataYYYY_MM_DD(valore);
				if (datatmp.HasValue)
				{
					jnos_002.pa_dscelta = datatmp;
				}
				valore = GetValueFromNode(node_pazienti, "mmg_data_revoca");
				datatmp = getDataYYYY_MM_DD(valore);
				if (datatmp.HasValue)
				{
					jnos_002.pa_drevoca = datatmp;
				}


				// leggiProblemi and leggiTerapie do not read xdoc_tasco, so they can run before it
				// is loaded. leggiAccertamenti reads it through trovaCodiceMw, so it has to stay
				// after the load below.
				Stru_problema lstru_problema = leggiProblemi(doc);
				cart_terap[] cart_terap = leggiTerapie(doc);
				// The trascod setting is optional. Its presence is checked on the settings'
				// property list first, since indexing an undefined setting throws.
				if (Properties.Settings.Default.Properties.Cast<SettingsProperty>().Any(prop => prop.Name == "trascod"))
				{
					var strascod = (string)Properties.Settings.Default["trascod"];
					if (!string.IsNullOrEmpty(strascod))
					{
						xdoc_tasco = new System.Xml.XmlDocument();
						xdoc_tasco.LoadXml(strascod);
					}
				}


				cart_accert[] cart_accert = leggiAccertamenti(doc);

				cart_press[] cart_press = leggiPressioni(doc);
				cart_intoll[] cart_intoll = leggiIntolleranze(doc);

				cart_vaccini[] cart_vaccini = leggiVaccini(doc);
				cart_paz_ese[] cart_paz_ese = leggiEsenzioni(doc, codiceregione);

				cart_incent[] cart_incent = leggiPrestazioniIncentivanti(doc);
				cart_visite[] cart_visite = leggiVisite(doc);
				// leggiFarmaciPT returns two parallel arrays in an object[]: index 0 holds the
				// plan rows and index 1 the matching expiry alarms.
				object[] retornedvalue = leggiFarmaciPT(doc);
				cart_concessioni_pip[] cart_concessioni_ppip = (cart_concessioni_pip[])retornedvalue[0];
                cart_scadenze[] cart_concessioni_ppip_cart_scadenze = (cart_scadenze[])retornedvalue[1];
				// Uses patientid, which by now equals pazientecodice, plus the caller's folder id
				// and version to build the single XTAC template row.
				cart_immagini[] cart_immagini = scriviImmagini(patientid, cfospite,idcartella, versione) ;

				bool buserpaz_andscrivere = false;
				Paziente userpaz = new Paziente();
				// A surname over 30 or a name over 20 characters triggers a full Paziente bean
				// with the untruncated names, addresses and ASL, stored after the JSON is built.
				// The pazienti row itself gets the truncated names. Because && binds tighter than
				// ||, either long field alone is enough.
				if (!string.IsNullOrEmpty(paziente.cognome) && paziente.cognome.Length > 30 || !string.IsNullOrEmpty(paziente.nome) && paziente.nome.Length > 20)
				{
					userpaz.Cognome = paziente.cognome;
					userpaz.Nome = paziente.nome;
					// Any sex other than exactly "M", empty included, maps to FEMMINA. sesso
					// cannot be null here because GetValueFromNode returns an empty string when
					// the node is absent.
					userpaz.Sesso = paziente.sesso.Equals("M") ? Eu.Teltaza.MilleCommons.Beans.Sesso.MASCHIO : Eu.Teltaza.MilleCommons.Beans.Sesso.FEMMINA;
					userpaz.DataNascita = paziente.nascita;
					userpaz.ComuneNascita = paziente.comune_di_nascita;
					userpaz.CodiceComuneNascita = paziente.codice_comune_nasc;
					userpaz.ProvinciaNascita = paziente.provincia_nascita;
					userpaz.Id = paziente.codice;
					userpaz.IDTitolare = new IdMwUser(userid_ospite);
					userpaz.Email = jnos_002.email;
					userpaz.Cellulare = jnos_002.tel_cell;
					userpaz.CodiceSanitario = jnos_002.pa_uslcode;
					//residenza 
					var ind_resid = new Beans.Indirizzo();
					ind_resid.Via = jnos_002.resid_indi;
					ind_resid.Numero = jnos_002.resid_civico;
					ind_resid.Cap = jnos_002.resid_cap;
					ind_resid.Comune.Nome = jnos_002.comu_resid;
					ind_resid.Comune.Cap = jnos_002.resid_cap;
					ind_resid.Comune.CodiceIstat = jnos_002.resid_codice;
					ind_resid.Comune.Provincia = jnos_002.resid_pro;
					userpaz.Residenza = ind_resid;

					//domicilio
					var ind_domici = new Beans.Indirizzo();
					ind_domici.Via = jnos_002.pa_ind;
					ind_domici.Numero = jnos_002.domi_civico;
					ind_domici.Cap = jnos_002.pa_cap;
					ind_domici.Comune.Nome = jnos_002.pa_cit;
					ind_domici.Comune.Cap = jnos_002.pa_cap;
					ind_domici.Comune.CodiceIstat = jnos_002.pa_cit_codice;
					ind_domici.Comune.Provincia = jnos_002.pa_pro;
					userpaz.Domicilio = ind_domici;

					//ASL 
					var asl = new Asl();
					asl.Provincia = jnos_002.pa_usl_pro;
					asl.Codice = jnos_002.pa_usl;
					userpaz.Assistenza = asl;
					buserpaz_andscrivere = true;
					//cognome e nome non possono essere piu lunghi di quelli consentiti dal PP
					paziente.cognome = normalizza(paziente.cognome, 30);
					paziente.nome = normalizza(paziente.nome, 20);
				}


				// Tabelle gathers every built array, and PatientLoad turns each non-empty one into
				// a JSON property.
				Tabelle tabelle = new Tabelle();
                tabelle.pazienti = new pazienti [] {paziente};
				tabelle.nos_002 = new nos_002[] { jnos_002 };
				tabelle.cart_problemi = lstru_problema.cart_problemi;
				tabelle.cart_paz_pbl = lstru_problema.cart_pazpbl;
				tabelle.cart_descriz = lstru_problema.cart_descriz;
				tabelle.cart_terap = cart_terap;
				tabelle.cart_accert = cart_accert;
                tabelle.cart_press = cart_press;
				tabelle.cart_intoll = cart_intoll;
				tabelle.cart_vaccini = cart_vaccini;
				tabelle.cart_paz_ese = cart_paz_ese;
				tabelle.cart_immagini = cart_immagini;

				tabelle.cart_incent = cart_incent;
				tabelle.cart_visite = cart_visite;
				tabelle.cart_concessioni_ppip = cart_concessioni_ppip;
                tabelle.cart_scadenze = cart_concessioni_ppip_cart_scadenze;

				// PatientLoad returns an empty string only when every array is empty; here
				// pazienti and nos_002 always hold one row each, so the JSON has content.
				string json = PatientLoad(tabelle);

				// The stored bean keeps the full names, while the exported pazienti row carries
				// the names truncated above.
				if( buserpaz_andscrivere)
				{
					using (var storage = new MilleDbStorage(cnn_parameters))
					{
						var adapter = new MilleBridge.Adapter.PazienteAdapter(cnn_parameters);
						adapter.StorePatient(userpaz, false, false);
					}

				}

				// CompressedBase64String is a string extension, and its output is what the caller
				// receives.
				string base64Compress = json.CompressedBase64String();

				return base64Compress;

			}
			catch( Exception e)
			{
				throw new Exception("frennetCreaPaziente " + e.Message);
			}
         
        }

		/// <summary>
		/// Reads each therapeutic plan (PIANO) into a cart_concessioni_pip row and a cart_scadenze
		/// alarm for its end date. An exception stops the loop and is only logged, so both arrays
		/// keep their full length with null slots from the failing entry on.
		/// </summary>
		private object[] leggiFarmaciPT(XmlDocument doc)
		{

			XmlNodeList nodesTerapie = doc.SelectNodes(@"/Cartella_Completa/Elenco_pianiterapeutici/PIANO");
			cart_concessioni_pip[] jtable = new cart_concessioni_pip[nodesTerapie.Count];
			cart_scadenze[] allarmi = new cart_scadenze [nodesTerapie.Count];

			// pip è cart_concessioni_pip
			try
			{
				int nrecord = 0;
                int nallarmi = 0;
                foreach (XmlNode node in nodesTerapie)
				{
					var data_inizio = GetValueFromNode(node, "data_inizio");
					var data_fine = GetValueFromNode(node, "data_fine");
					var aic = GetValueFromNode(node, "aic");
                    var descrizione = GetValueFromNode(node, "descrizione");
					var qta = GetValueFromNode(node, "qta");
					var classe = GetValueFromNode(node, "classe");
					var notaaifa = GetValueFromNode(node, "notaaifa");
					var codiceesenzione = GetValueFromNode(node, "codiceesenzione");
					var codiceicd9 = GetValueFromNode(node, "codiceicd9");
					var descrizionediagnosi = GetValueFromNode(node, "descrizionediagnosi");
					var codicenonsostituibile = GetValueFromNode(node, "codicenonsostituibile");
					var protocollopte = GetValueFromNode(node, "protocollopte");
					var posologia = GetValueFromNode(node, "posologia");

					cart_concessioni_pip row = new cart_concessioni_pip();
					row.codice = pazientecodice;
					row.data_autorizzazione = getDataYYYY_MM_DD (data_inizio);
					row.data_fine_autorizz = getDataYYYY_MM_DD(data_fine);
					row.rowid = MilleBridgeUtility.getUid6();

					//Questo codice lo ricavo dalla trascodifica tra minsan e base32
					const string prefix = "F";
					var mincode = FarmacoGet_Dettaglio(aic);
					// incent_code is "F" followed by the six-character base-32 form of the code
					// chosen by FarmacoGet_Dettaglio; for example, code 1000 gives "F0000Z8".
					row.incent_code = prefix + mincode;

					row.data_upd = now;
					row.time_last = now;
					jtable[nrecord] = row;

					nrecord++;

					// Scrivo allarme associato
					cart_scadenze allarme = new cart_scadenze();
					allarme.codice =  pazientecodice;
					// The alarm reuses the plan's incent_code as its rowid, with tabella "R",
					// which ties each alarm to its plan row. Its expiry is the plan's end date, or
					// null when that date does not parse.
					allarme.rowid =  row.incent_code;
					allarme.tabella = "R";
					allarme.data_scad =  row.data_fine_autorizz;
					allarme.descr = "Piano/Registro ASL: " + descrizione;
					allarme.userid = userid_richiedente;
					allarme.data_open = now;
					allarme.time_last = now;
					allarme.data_upd = now;
					allarmi[nallarmi] = allarme;
					nallarmi++;

				}
			}
			catch (Exception e)
			{
				logger.Error("Errore lettura prestazione : " + e.Message);
			}

			return new object[] { jtable , allarmi };
        }

		/// <summary>
		/// Chooses which code to convert. One fixed input code is first replaced by another fixed
		/// code. If the active-ingredient lookup for the result returns one specific fixed value,
		/// that value is converted instead of the product code.
		/// </summary>
		private String FarmacoGet_Dettaglio(string _codifa )
		{
			string valuetoconvert = _codifa.Equals("903725")? "041225018": _codifa;

            string valore_in = string.Empty;
			var output = FindFarmacoPrincipioAttivo(valuetoconvert);
			if ("279900".Equals(output))
			{
				valore_in = minsan_to_base32(output);
			}
			else
			{
				valore_in = minsan_to_base32(valuetoconvert);
			}

            return valore_in;

		}
		public  string minsan_to_base32(string minsan) // return base32
		{
			char[] base32minsan = new char[6] { '0', '0', '0', '0', '0', '0' };
			string tab32 = "0123456789BCDFGHJKLMNPQRSTUVWXYZ";
			int i;
			int ninsan = string_to_int(minsan);
			for (i = 5; i > -1; i--)
			{
				base32minsan[i] = tab32[ninsan % 32];
				ninsan = (int)(ninsan / 32);
			}
			StringBuilder result = new StringBuilder();
			foreach (char c in base32minsan)
			{
				result.Append(c);
			}

			return result.ToString();
		}

	

		/// <summary>
		/// Reads leading '+' and '-' signs, each '-' flipping the sign, then decimal digits up to
		/// the first other character. Examples: "-12a3" gives -12, "--5" gives 5, and "" or " 7"
		/// gives 0.
		/// </summary>
		int string_to_int(string s)
		{
			int value = 0;
			int size = 1;
			int i = 0;

			while (i < s.Length && (s[i] == '+' || s[i] == '-'))
			{
				if (s[i] == '-') size *= -1;
				i++;
			}

			while (i < s.Length && (s[i] >= '0' && s[i] <= '9'))
			{
				value *= 10;
				value += s[i] - '0';
				i++;
			}
			return size * value;
		}




		/// <summary>
		/// Builds one cart_visite row per visita, with the type from DecodificaContatto. data_open
		/// needs a parsable data_contatto. Otherwise .Value on the null date throws, the loop ends
		/// in the catch and later slots stay null.
		/// </summary>
		private cart_visite[] leggiVisite(XmlDocument doc)
		{
			XmlNodeList nodes = doc.SelectNodes(@"/Cartella_Completa/Elenco_visite/visita");
			cart_visite[] jtable = new cart_visite[nodes.Count];
			try
			{
				int nrecord = 0;
				foreach (XmlNode node in nodes)
				{
					var data_contatto = GetValueFromNode(node, "data_contatto");
					string tipo = DecodificaContatto(GetValueFromNode(node, "tipo_contatto_mw"));

					cart_visite row = new cart_visite();
					row.codice = pazientecodice;
					row.rowid = MilleBridgeUtility.getUid6();
					// The time is taken when the instance was created, not from the contact.
					var ora = now.ToString("HH:mm");
					// The length check guards the five-character ora column.
					if (5 == ora.Length)
					{
						row.ora = ora;
					}
					row.data_upd = now;
					row.time_last = now;
					row.data_open = getDataYYYY_MM_DD(data_contatto).Value;
					row.userid = userid_richiedente;
					row.tipo = tipo;
					jtable[nrecord] = row;
					nrecord++;
				}
			}
			catch (Exception e)
			{
				logger.Error("Errore lettura visita : " + e.Message);
			}
			return jtable;
		}

		/// <summary>
		/// Maps a free-text contact description by case-insensitive substring, first match wins:
		/// "domiciliare" gives dd, then "ambulatoriale" gives ad, then "farmaci" gives ri. Anything
		/// else, null or empty included, gives "". Example: "Visita ambulatoriale" gives "ad".
		/// </summary>
		private string DecodificaContatto(string des)
		{
			string tipo = "";
			if (!string.IsNullOrEmpty(des))
			{
				if (des.ToLower().Contains("domiciliare"))
				{
					tipo = ("dd"); // Visita domiciliare
				}
				else
				{
					if (des.ToLower().Contains("ambulatoriale"))
					{
						tipo = ("ad"); // Visita ambulatoriale
					}
					else
					{
						if (des.ToLower().Contains("farmaci"))
						{
							tipo = ("ri"); // Ricetta
						}
					}
				}
			}
			return tipo;
		}


		/// <summary>
		/// Builds one cart_incent row per incentive service. The code and type come from
		/// codice_mw_pip and codice_mw_tipo_pip when present. Otherwise they come from the
		/// attributes of a CODICE_PRESCRIZIONE child, which is used only when there is exactly one.
		/// </summary>
		private cart_incent[] leggiPrestazioniIncentivanti(XmlDocument doc)
		{
			XmlNodeList nodes = doc.SelectNodes(@"/Cartella_Completa/Elenco_prestazioni_incentivanti/PRESTAZIONE_INCENTIVANTE");
			cart_incent[] jtable = new cart_incent[nodes.Count];
			try
			{
				int nrecord = 0;
				foreach (XmlNode node in nodes)
				{
					var data_contatto = GetValueFromNode(node, "data_esecuzione");

					//Il campo breve_comunica_congelatore in teoria è quello corretto perchè il valore è simile a quello del campo nome_prestazione solo che è stato comunicato un bug in quanto i dati da prelevare sono i seguenti:
					//pazienti.prestazioni_ambulatoriali.presa_in_carico_ambulatoriale.prestazione_ambulatoriale.*.breve_comunica_congelatore; pazienti.prestazioni_ambulatoriali.presa_in_carico_ambulatoriale.prestazione_ambulatoriale.*.nome_prestazione

					var breve_nota_prestazione = GetValueFromNode(node, "breve_nota_prestazione");
					var codice_mw_pip = GetValueFromNode(node, "codice_mw_pip");
					
					var codice_mw_tipo_pip = GetValueFromNode(node, "codice_mw_tipo_pip");
					
					var nome_prestazione = GetValueFromNode(node, "nome_prestazione");
					
					//evnetulale codice
					XmlNodeList tmps = node.SelectNodes("CODICE_PRESCRIZIONE");
					var codice = "";
					var tipo_codice = "";
					if (tmps != null)
					{
						// With zero or several CODICE_PRESCRIZIONE children both fallbacks stay
						// empty. A single child lacking either attribute throws, and the catch
						// ends the loop.
						if (1 == tmps.Count)
						{
							foreach (XmlNode tmp in tmps)
							{
								codice = tmp.Attributes["codice"].Value;
								tipo_codice = tmp.Attributes["tipo_codice"].Value;
							}
						}
					}

					codice_mw_pip = string.IsNullOrEmpty(codice_mw_pip) ? codice : codice_mw_pip;
                    codice_mw_tipo_pip = string.IsNullOrEmpty(codice_mw_tipo_pip) ? tipo_codice : codice_mw_tipo_pip;

					cart_incent row = new cart_incent();
					row.codice = pazientecodice;
					row.rowid = MilleBridgeUtility.getUid6();
					var ora = now.ToString("HH:mm");
					if (5 == ora.Length)
					{
						row.ora = ora;
					}
					row.data_upd = now;
					row.time_last = now;
					// As in leggiVisite, a missing execution date throws on .Value and stops the
					// import of later services.
					row.data_open = getDataYYYY_MM_DD(data_contatto).Value;
					// The diagnosis keeps 25 characters of the note, and descriz keeps 24
					// characters of the service name.
					row.diagnosi = normalizza(breve_nota_prestazione, 25);
					
					row.descriz = normalizza(nome_prestazione, 24);
					row.incent_code = codice_mw_pip;
                    row.tipo = codice_mw_tipo_pip;
                    row.userid = userid_richiedente;


					jtable[nrecord] = row;
					nrecord++;
				}
			}
			catch (Exception e)
			{
				logger.Error("Errore lettura prestazione : " + e.Message);
			}
			return jtable;
		}

		/// <summary>
		/// Looks up the ISTAT code through the per-instance cache. A miss runs
		/// GetCodiceMwComuneFromDenominazione and caches its result, null included, so an unknown
		/// name is queried once.
		/// </summary>
		private string GetCodiceMwComune(string comune_di_nascita, DBConnectionParams cnn_parameters)
		{
			if(codicicomuni.ContainsKey(comune_di_nascita))
			{
				return codicicomuni[comune_di_nascita];
			}
			var valore = GetCodiceMwComuneFromDenominazione(comune_di_nascita, cnn_parameters);
			codicicomuni.Add(comune_di_nascita, valore);
			return valore;

		}

		/// <summary>
		/// Fills va_scad of a vaccine that has none with the earliest va_scad among this patient's
		/// rows of the same va_tipo that have no va_data and were updated after time_rilascio. Any
		/// failure is caught and leaves va_scad unchanged.
		/// </summary>
		internal void Trova_va_scad(cart_vaccini vaccino, DateTime time_rilascio)
		{
			DateTime? retval = null;
			if ( ! vaccino.va_scad.HasValue)
			{
				try
				{
					using (DbConnection dbconn = CreateConnection())
					{
						using (DbCommand dbcomm = dbconn.CreateCommand())
						{
							var sql = "select min(va_scad) from cart_vaccini " + 
								" where codice = @codice and va_data is null " +
								" and time_last > @time_last and data_upd > @data_upd "+
								" and va_tipo = @va_tipo";

							var paramCodice = dbcomm.CreateParameter();
							paramCodice.ParameterName = "@codice";
							paramCodice.Value = vaccino.codice;
							dbcomm.Parameters.Add(paramCodice);
							paramCodice = dbcomm.CreateParameter();
							paramCodice.ParameterName = "@va_tipo";
							paramCodice.Value = vaccino.va_tipo;
							dbcomm.Parameters.Add(paramCodice);
							paramCodice = dbcomm.CreateParameter();
							paramCodice.ParameterName = "@time_last";
							paramCodice.Value = time_rilascio;
							dbcomm.Parameters.Add(paramCodice);

							paramCodice = dbcomm.CreateParameter();
							paramCodice.ParameterName = "@data_upd";
							paramCodice.Value = time_rilascio;
							dbcomm.Parameters.Add(paramCodice);

							dbcomm.CommandText = sql;
							retval = (DateTime)dbcomm.ExecuteScalar();
							if (retval.HasValue)
							{
								vaccino.va_scad = retval;
							}
						}
					}

				}
				catch (Exception e)
				{


				}
			}
		}
		/// <summary>
		/// Returns the first non-null value among the exam's data_open, its data_richiesta, and the
		/// latest data_open of impegnative linked through cart_righe_impegnative (rowid_tar equal
		/// to the exam rowid). Errors are caught, and the result is then null.
		/// </summary>
		internal DateTime ? trovaDataEsecuzionePresunta(string codice, string rowid)
		{
			DateTime? retval = null;
			try
			{

				var sql = "select Coalesce(data_open, data_richiesta," + 
					$"(SELECT max(i.data_open) " +
					$"FROM cart_righe_impegnative r " +
					$"INNER JOIN cart_impegnative i ON r.codice=i.codice and r.rowid_imp=i.rowid " +
					$"WHERE r.codice=cart_accert.codice and r.rowid_tar=cart_accert.rowid and cart_accert.rowid = @rowid " +
					$"and cart_accert.codice = @codice" +
					$") " +
					$") ";
				sql += " from cart_accert where cart_accert.rowid = @rowid and cart_accert.codice = @codice ";
				using (DbConnection dbconn = CreateConnection())
				{
					using (DbCommand dbcomm = dbconn.CreateCommand())
					{
						var paramCodice = dbcomm.CreateParameter();
						paramCodice.ParameterName = "@codice";
						paramCodice.Value =codice;
						dbcomm.Parameters.Add(paramCodice);

						paramCodice = dbcomm.CreateParameter();
						paramCodice.ParameterName = "@rowid";
						paramCodice.Value = rowid;
						dbcomm.Parameters.Add(paramCodice);

						dbcomm.CommandText = sql;
						retval = (DateTime)dbcomm.ExecuteScalar();
						
					}
				}
			}
			catch (Exception e)
			{


			}
			return retval;
		}

		/// <summary>
		/// Builds the single XTAC row (rowid "mw-xtac", tabella "paziente", tipo "X"). Its dati is
		/// the xmltemplateimmagine setting formatted with {0} the current time as yyyy-MM-dd
		/// HH:mm:ss.fff, {1} the API URL, {2} the folder id, {3} the guest fiscal code and {4} the
		/// version. GetMwXtac later finds this row by those four keys and parses DatiImportazione,
		/// so template and parser must agree. Without the setting the error is logged and the slot
		/// stays null; an empty setting adds the row without dati.
		/// </summary>
		public cart_immagini[] scriviImmagini(string patientid, string cfospite, string idcartella,  string versione)
		{
			cart_immagini[] cart_Immagini = new cart_immagini[1];
			try
			{
				cart_immagini row = new cart_immagini();
				row.codice = patientid;
				row.rowid ="mw-xtac";
				row.tabella = "paziente" ;
				row.data_upd = now;
				row.time_last = now;

				//C BMP
				//T TIFF
				//J JPG
				//X XTAC = XML Template XTAC
				//Questo tipo permette la gestione del template xml di XTAC. con questo tipo in GESPVI ha senso anche il campo cart_immagini.dati che deve contenere l'XML
				row.tipo = "X";
				row.Ora = now.ToString("HH:mm");
				row.data_open = now;
				row.userid = userid_richiedente;
				if (Properties.Settings.Default.Properties.Cast<SettingsProperty>().Any(prop => prop.Name == "xmltemplateimmagine"))
				{
					var tmplate = (string)Properties.Settings.Default["xmltemplateimmagine"];
					if (!string.IsNullOrEmpty(tmplate))
					{
						var sout = string.Format(tmplate, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), Constants.API_URL,idcartella , cfospite, versione);
						row.dati = sout;
					}
                }
				else
				{
					throw new Exception("Template immagine non trovato");
				}
				cart_Immagini[0] =row;
            }
			catch (Exception e)
			{
				logger.Error("Errore scrittua IMMAGINI : " + e.Message);
			}
			return cart_Immagini;
		}


		 /// <summary>
		 /// Builds the same row as the other overload, with three differences. codice comes from
		 /// the pazientecodice field, the timestamp is two seconds after the current time, and the
		 /// template gets no version argument. If the template uses {4}, Format throws, the error
		 /// is logged and the slot stays null.
		 /// </summary>
		 public cart_immagini[] scriviImmagini(pazienti paziente, string cfospite, string idcartella)
		{
			cart_immagini[] cart_Immagini = new cart_immagini[1];
			try
			{
				DateTime datetime = DateTime.Now.AddSeconds(2);
				cart_immagini row = new cart_immagini();
				row.codice = pazientecodice;
				row.rowid = "mw-xtac";
				row.tabella = "paziente";
				row.data_upd = datetime;
				row.time_last = datetime;

				//C BMP
				//T TIFF
				//J JPG
				//X XTAC = XML Template XTAC
				//Questo tipo permette la gestione del template xml di XTAC. con questo tipo in GESPVI ha senso anche il campo cart_immagini.dati che deve contenere l'XML
				row.tipo = "X";
				row.Ora = datetime.ToString("HH:mm");
				row.data_open = datetime;
				row.userid = userid_richiedente;
				if (Properties.Settings.Default.Properties.Cast<SettingsProperty>().Any(prop => prop.Name == "xmltemplateimmagine"))
				{
					var tmplate = (string)Properties.Settings.Default["xmltemplateimmagine"];
					if (!string.IsNullOrEmpty(tmplate))
					{
						var sout = string.Format(tmplate, datetime.ToString("yyyy-MM-dd HH:mm:ss.fff"), Constants.API_URL, idcartella, cfospite);
						row.dati = sout;
					}
				}
				else
				{
					throw new Exception("Template immagine non trovato");
				}
				cart_Immagini[0] = row;
			}
			catch (Exception e)
			{
				logger.Error("Errore scrittua IMMAGINI : " + e.Message);
			}
			return cart_Immagini;
		}

		/// <summary>
		/// Builds one cart_terap row per drug prescription; the commented block shows the child
		/// elements it expects.
		/// </summary>
		private cart_terap[] leggiTerapie(XmlDocument doc)
		{
			XmlNodeList nodesTerapie = doc.SelectNodes(@"/Cartella_Completa/Elenco_prescrizioni_farmaci/PRESCRIZIONE_FARMACO");
			cart_terap[] jtable = new cart_terap[nodesTerapie.Count];
			try
			{
				int nrecord = 0;
				foreach (XmlNode node in nodesTerapie)
				{
					/*
					 * 	<nome_prescrizione nota_pta="" nota_regione="">Rivastigmina*6 capsule rigide  9,5 mg/24h 3 cerotti transdermici</nome_prescrizione>
						<data_prescrizione>2020-124</data_prescrizione>
						<via_somministrazione nota_pta="" nota_regione="">CUTANEA</via_somministrazione>
						<farmaco_continuativo nota_pta="" nota_regione="">FALSE</farmaco_continuativo>
						<farmaco_fascia nota_pta="" nota_regione=""/>
						<quantita/>
						<posologia>9,5 mg/24h 3 cerotti transdermici</posologia>
						<codice_atc nota_pta="" nota_regione="">N06DA03</codice_atc>
						<codice_minsan nota_pta="" nota_regione="">036116079</codice_minsan>
						<breve_comunica_congelatore nota_pta="" nota_regione="">6 capsule rigide  9,5 mg/24h 3 cerotti transdermici</breve_comunica_congelatore>

					 */

					var nome_prescrizione = normalizza(GetValueFromNode(node, "nome_prescrizione"),30);
					var data_prescrizione = GetValueFromNode(node, "data_prescrizione");
					GetValueFromNode(node, "farmaco_continuativo");
					var farmaco_fascia = GetValueFromNode(node, "farmaco_fascia");
					var quantita = GetValueFromNode(node, "quantita");
					var posologia = GetValueFromNode(node, "posologia");
					var codice_minsan = GetValueFromNode(node, "codice_minsan");
					var flg_continuativo = GetValueFromNode(node, "farmaco_continuativo");

					cart_terap row = new cart_terap();
					row.codice = pazientecodice;
					row.rowid = MilleBridgeUtility.getUid6();
					row.data_upd = now;
					row.time_last = now;
					row.co_des = nome_prescrizione;

					if (!string.IsNullOrEmpty(data_prescrizione) )
					{
						// data_open is set only when a prescription date is present; a present but
						// unparsable value throws on .Value and ends the loop.
						row.data_open = getDataYYYY_MM_DD(data_prescrizione).Value;
					}
					row.te_fascia = AggiustaFascia(farmaco_fascia);
					row.te_npezzi = quantita;
					// Posology keeps 40 characters and the name 30. farmaco_continuativo equal to
					// TRUE in any case becomes "C", and anything else, empty included, becomes "".
					row.po_des = !string.IsNullOrEmpty(posologia) ? posologia.Substring(0, Math.Min(posologia.Length, 40)) : null;
					row.userid = userid_richiedente;
					row.co_codifa = codice_minsan;
					row.te_c_flag = flg_continuativo.ToUpper().Equals("TRUE") ? "C" : "";


					jtable[nrecord] = row;
					nrecord++;
				}
			}
			catch (Exception e)
			{
				logger.Error("Errore lettura PRESCRIZIONE_FARMACO: " + e.Message);
			}
			return jtable;

		}

		/// <summary>
		/// Keeps only the exact uppercase classes A, B, C and H; anything else, lowercase or empty
		/// included, becomes "".
		/// </summary>
		private string AggiustaFascia(string farmaco_fascia)
		{
			string ret = "";
			if (string.IsNullOrEmpty(farmaco_fascia))
			{
				ret = "";
			}
			else if (farmaco_fascia.Equals("A") || farmaco_fascia.Equals("B") || farmaco_fascia.Equals("C") || farmaco_fascia.Equals("H"))
			{
				ret = farmaco_fascia;
			}
			else
			{
				ret = "";
			}

			return ret;
		}

		/// <summary>
		/// Builds one cart_accert row per exam. Without a cur value, the code is transcoded by
		/// trovaCodiceMw with the type key "sole". With a cur value, it goes through the region's
		/// OTranscod, created once per instance.
		/// </summary>
		private cart_accert[] leggiAccertamenti(XmlDocument doc)
		{
			XmlNodeList nodesTerapie = doc.SelectNodes(@"/Cartella_Completa/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO");
			cart_accert[] jtable = new cart_accert[nodesTerapie.Count];
			string codiceesenzione = string.Empty;
			bool bsole = false;

			try
			{
				int nrecord = 0;
				foreach (XmlNode node in nodesTerapie)
				{
					var nome_prescrizione = GetValueFromNode(node, "nome_prescrizione");
					var data_richiesta = GetValueFromNode(node, "data_richiesta");
					var data_esecuzione = GetValueFromNode(node, "data_esecuzione");
					var risultato_valore_breve = GetValueFromNode(node, "risultato_valore_breve");
					var risultato_referto = GetValueFromNode(node, "risultato_referto");
					var cur = GetValueFromNode(node, "cur");
					string codice_mw = string.Empty;
					if (string.IsNullOrEmpty(cur))
					{
						// codiceesenzione and bsole are set on the first exam without cur and keep
						// "sole" for the rest of the loop.
						if (string.IsNullOrEmpty(codiceesenzione) && !bsole)
						{
							codiceesenzione = "sole";
							bsole = true;
						}
						var codice = GetValueFromNode(node, "CODICE_PRESCRIZIONE/@codice");
						codice_mw = trovaCodiceMw(codiceesenzione, codice);
					}
					else
					{
						/* questo codice per trascodificare e' preso dalla msme di millecommons e messo direttamente sul db
						 * */
						if (otra == null && !string.IsNullOrEmpty(codiceregione))
						{
							// The transcoder resource name is "REF_" + region + "000", so region
							// "XX" gives "REF_XX000".
							var res = "REF_" + codiceregione + "000";
							 otra = new OTranscod(cnn_parameters , res);

						}
						codice_mw = otra.codice_mw(cur, "");
					}


					cart_accert row = new cart_accert();
					row.codice = pazientecodice;
					row.rowid = MilleBridgeUtility.getUid6();
					row.data_upd = now;
					row.time_last = now;
					// data_open takes the execution date, which must parse; the request date is
					// optional and stays null when absent.
					row.data_open = getDataYYYY_MM_DD(data_esecuzione).Value;
					row.data_richiesta = getDataYYYY_MM_DD(data_richiesta);
					
					// The description is cut to 100 characters and the report to 24; the short
					// result value goes to ac_mem untruncated.
					row.ac_des = !string.IsNullOrEmpty(nome_prescrizione) ? nome_prescrizione.Substring(0, Math.Min(nome_prescrizione.Length, 100)) : null;
					row.ac_val = !string.IsNullOrEmpty(risultato_referto) ? risultato_referto.Substring(0, Math.Min(risultato_referto.Length, 24)) : null;
					row.userid = userid_richiedente;
					row.ac_mem = risultato_valore_breve;
					row.ac_code = codice_mw;

					jtable[nrecord] = row;
					nrecord++;
				}
			}
			catch (Exception e)
			{
				logger.Error("Errore lettura PRESCRIZIONE_ACCERTAMENTO: " + e.Message);
			}
			return jtable;
		}

		/// <summary>
		/// Resolves a code in two steps. It first finds the transcoding type for tipo_codice in the
		/// trascod XML (the codice_mw attribute of the transco whose codice_es matches) and caches
		/// it in tipo_cod_mw. It then reads codice_mw from the transcod table for that type and
		/// codice_es. Returns empty when the type or input code is missing, null when no table row
		/// matches, and empty when the query fails.
		/// </summary>
		private string trovaCodiceMw(string tipo_codice, string codice_es)
		{
			string retval = string.Empty;
			if ( string.IsNullOrEmpty(tipo_cod_mw))
            {
				if ( xdoc_tasco != null)
                {
					var x = String.Format("/trascod/transco[@codice_es = '{0}'] / @codice_mw", tipo_codice);
					var valore = xdoc_tasco.SelectSingleNode(x);

					// Once a non-empty type is stored, later calls reuse it whatever tipo_codice
					// they pass.
					tipo_cod_mw = valore != null ? valore.InnerText : "";
                }
            }

			if ( ! string.IsNullOrEmpty(tipo_cod_mw) && !string.IsNullOrEmpty(codice_es))
			{
				try
				{
					var sql = "select codice_mw from transcod where tipo_cod = @tipo_cod and codice_es = @codice_es";

					using (DbConnection dbconn = CreateConnection())
					{
						using (DbCommand dbcomm = dbconn.CreateCommand())
						{
							var paramCodice = dbcomm.CreateParameter();
							paramCodice.ParameterName = "@tipo_cod";
							paramCodice.Value = tipo_cod_mw;
							dbcomm.Parameters.Add(paramCodice);
							paramCodice = dbcomm.CreateParameter();
							paramCodice.ParameterName = "@codice_es";
							paramCodice.Value = codice_es;
							dbcomm.Parameters.Add(paramCodice);
							dbcomm.CommandText = sql;
							retval = (string)dbcomm.ExecuteScalar();
						}
					}
				}
				catch (Exception e)
				{


				}
			}
			return retval;
		}
		/// <summary>
		/// Builds one cart_press row per blood-pressure reading. Minimum and maximum keep 3
		/// characters and the note 55, and the heart rate is parsed only when present.
		/// </summary>
		private cart_press[] leggiPressioni(XmlDocument doc)
		{
			XmlNodeList nodesTerapie = doc.SelectNodes(@"/Cartella_Completa/Elenco_misure_pressione/PRESSIONE");
			cart_press[] jtable = new cart_press[nodesTerapie.Count];
			try
			{
				int nrecord = 0;
				foreach (XmlNode node in nodesTerapie)
				{
					var data_esecuzione = GetValueFromNode(node, "data_esecuzione");
					var pressione_minima = GetValueFromNode(node, "pressione_minima");
					var pressione_massima = GetValueFromNode(node, "pressione_massima");
					var frequenza_cardiaca = GetValueFromNode(node, "frequenza_cardiaca");
					var breve_comunica_congelatore = GetValueFromNode(node, "breve_nota_pressione");


					cart_press row = new cart_press();
					row.codice = pazientecodice;
					row.rowid = MilleBridgeUtility.getUid6();
					row.data_upd = now;
					row.time_last = now;
					row.data_open = getDataYYYY_MM_DD(data_esecuzione).Value;
					row.p_min = normalizza(pressione_minima, 3);
					row.p_max = normalizza(pressione_massima, 3);
					row.userid = userid_richiedente;
					if (! string.IsNullOrEmpty(frequenza_cardiaca) )
					{
						row.frequenza = leggiFrequenza(frequenza_cardiaca);
					}

					row.p_terap = !string.IsNullOrEmpty(breve_comunica_congelatore) ? breve_comunica_congelatore.Substring(0, Math.Min(breve_comunica_congelatore.Length, 55)) : null;

					jtable[nrecord] = row;
					nrecord++;
				}
			}
			catch (Exception e)
			{
				logger.Error("Errore lettura PRESSIONE : " + e.Message);
			}
			return jtable;
		}

		private int leggiFrequenza(string frequenza)
		{
			int iret = 0;
			if (! frequenza.Contains('.'))
			{
				iret = int.Parse(frequenza);
			}
			else
			{
				//qualcuno si è messo a giocare con millecentoquaranduno tipi diversi di float
				iret = (int)Convert.ToDouble(frequenza.Replace('.',','));
			}
			return iret;
		}

		/// <summary>
		/// Builds one cart_intoll row per drug intolerance. data_open is set only when a
		/// registration date is present, and the note keeps 30 characters.
		/// </summary>
		private cart_intoll[] leggiIntolleranze(XmlDocument doc)
		{
			XmlNodeList nodesTerapie = doc.SelectNodes(@"/Cartella_Completa/Elenco_intolleranze_da_farmaco/INTOLLERANZA_DA_FARMACO");
			cart_intoll[] jtable = new cart_intoll[nodesTerapie.Count];
			try
			{
				int nrecord = 0;
				foreach (XmlNode node in nodesTerapie)
				{
					var nome_intolleranza = GetValueFromNode(node, "nome_intolleranza");
					var data_registrazione = GetValueFromNode(node, "data_registrazione");
					var codice_atc = GetValueFromNode(node, "codice_atc");
					var codice_minsan = GetValueFromNode(node, "codice_minsan");
					var breve_comunica_congelatore = GetValueFromNode(node, "breve_nota_intolleranza");


					cart_intoll row = new cart_intoll();
					row.codice = pazientecodice;
					row.rowid = MilleBridgeUtility.getUid6();
					row.data_upd = now;
					row.time_last = now;
					if (!string.IsNullOrEmpty(data_registrazione))
					{
						row.data_open = getDataYYYY_MM_DD(data_registrazione).Value;
					}
					row.co_atc = codice_atc;
					row.in_codifa = codice_minsan;
					row.userid = userid_richiedente;
					if (!string.IsNullOrEmpty(breve_comunica_congelatore))
					{
						row.in_codes = breve_comunica_congelatore.Substring(0, Math.Min(breve_comunica_congelatore.Length, 30));
					}

					jtable[nrecord] = row;
					nrecord++;
				}
			}
			catch (Exception e)
			{
				logger.Error("Errore lettura INTOLLERANZA_DA_FARMACO : " + e.Message);
			}
			return jtable;
		}



		/// <summary>
		/// Returns the drug name for a product code from FarmacoBaseAdapter, or "" when the code is
		/// empty or not found.
		/// </summary>
		private string FindFarmacoDescrizione(string co_codifa)
		{
			string codes = "";

			if (!string.IsNullOrEmpty(co_codifa))
			{
				
				var item = new MilleBridge.Adapter.FarmacoBaseAdapter(cnn_parameters).GetFarmacoByMinsan(co_codifa);
				if (item != null)
				{
					codes = item.Nome;
				}
			}

			return codes;
		}
		/// <summary>
		/// Same lookup, returning the product's active-ingredient code instead of its name.
		/// </summary>
		private string FindFarmacoPrincipioAttivo(string co_codifa)
		{
			string codes = "";
			if (!string.IsNullOrEmpty (co_codifa))
			{

				var item = new MilleBridge.Adapter.FarmacoBaseAdapter(cnn_parameters).GetFarmacoByMinsan(co_codifa);
				if (item != null)
				{
					codes = item.Principio_Attivo.CodicePrincipioAttivo;
				}
			}

			return codes;
		}


		/// <summary>
		/// Builds one cart_vaccini row per vaccination. An administration date fills both data_open
		/// and va_data; without one, both stay unset.
		/// </summary>
		private cart_vaccini[] leggiVaccini(XmlDocument doc)
		{
			XmlNodeList nodesTerapie = doc.SelectNodes(@"/Cartella_Completa/Elenco_vaccini/VACCINO");
			cart_vaccini[] jtable = new cart_vaccini[nodesTerapie.Count];
			try
			{
				int nrecord = 0;
				foreach (XmlNode node in nodesTerapie)
				{
					var nome_vaccino = GetValueFromNode(node, "nome_vaccino");
					var data_esecuzione = GetValueFromNode(node, "data_esecuzione ");
					var nome_farmaco = GetValueFromNode(node, "nome_farmaco");
					var lotto_e_scadenza = GetValueFromNode(node, "lotto_e_scadenza ");
                    var breve_comunica_congelatore = GetValueFromNode(node, "breve_nota_vaccino");
					GetValueFromNode(node, "note");
					GetValueFromNode(node, "codice_mw_categoria_rischio_vaccino");
					// The product code keeps 9 characters and serves both the drug-name lookup and
					// co_codifa.
					var vaccino_codifa = normalizza( GetValueFromNode(node, "aicprodotto"), 9);
					var mancatasomm = GetValueFromNode(node, "mancatasomm");

					cart_vaccini row = new cart_vaccini();
					row.codice = pazientecodice;
					row.rowid = MilleBridgeUtility.getUid6();
					row.data_upd = now;
					row.time_last = now;
					var  dataesec = getDataYYYY_MM_DD(data_esecuzione);
					if (dataesec.HasValue)
					{
						row.data_open = dataesec.Value;
						row.va_data = row.data_open;
					}

					row.va_tipo = normalizza( nome_vaccino , 60);
					
					// The description prefers the drug name found by product code, then
					// nome_farmaco, then nome_vaccino, with the last two cut to 30 characters.
					var co_des = FindFarmacoDescrizione(vaccino_codifa);
					if (string.IsNullOrEmpty(co_des))
					{
						var des = string.IsNullOrEmpty(nome_farmaco) ? nome_vaccino : nome_farmaco;
						row.co_des = normalizza( des, 30);
					}
					else
					{
						row.co_des = co_des;
					}
					row.lotto = normalizza(lotto_e_scadenza, 20);

					// The note joins the short note and the missed-dose text with a space and
					// keeps 25 characters; with both empty it is a single space, not null.
					row.va_note = normalizza(breve_comunica_congelatore + " " + mancatasomm, 25);

					row.userid = userid_richiedente;
					
					row.co_codifa = vaccino_codifa;
					// fatto_io is "X" exactly when a missed-administration text is present.
					var fatto_io = string.IsNullOrEmpty(mancatasomm) ? "" : "X";
					
					row.fatto_io = fatto_io;
					
					jtable[nrecord] = row;
					nrecord++;
				}
			}
			catch (Exception e)
			{
				logger.Error("Errore lettura VACCINO : " + e.Message);
			}
			return jtable;
		}

		/// <summary>
		/// Builds one cart_paz_ese row per exemption. The code comes from the CODICE_ESENZIONE
		/// attributes and is converted for national codes. Name and sigla come from the exemption
		/// lookup, but a nome_esenzione in the XML replaces the name.
		/// </summary>
		private cart_paz_ese[] leggiEsenzioni(XmlDocument doc, string codiceregione)
		{
			XmlNodeList nodesTerapie = doc.SelectNodes(@"/Cartella_Completa/Elenco_esenzioni/ESENZIONE");
			cart_paz_ese[] jtable = new cart_paz_ese[nodesTerapie.Count];
			try
			{
				int nrecord = 0;
				foreach (XmlNode node in nodesTerapie)
				{
					var CodiceNode = node.SelectSingleNode("CODICE_ESENZIONE");
					// Both attributes are required; a missing element or attribute throws, and the
					// catch ends the loop.
					var codiceesenzione = CodiceNode.Attributes["codice"].Value;
					var tipo_codice = CodiceNode.Attributes["tipo_codice"].Value;
					var scrivicodice = findCodiceMwEsenzione(codiceesenzione, tipo_codice, codiceregione);
					var sigla_si = string.Empty;
					var nomeesenzione = string.Empty;
					var data_scadenza = GetValueFromNode(node, "data_scadenza");
					var data_rilascio = GetValueFromNode(node, "data_rilascio");
					// A missing release date defaults to today, so data_open parses unless a date
					// that is present is malformed.
					if (string.IsNullOrEmpty(data_rilascio) )
                    {
						data_rilascio = now.ToString("yyyy-MM-dd");
					}
					var nome_esenzione_opt = GetValueFromNode(node, "nome_esenzione");
					if (!string.IsNullOrEmpty(scrivicodice))
					{
						var esenzioni2 = ((MilleBridge.Adapter.Interface.IEsenzioniAdapter<Beans.IEsenzioneBase>)new MilleBridge.Adapter.EsenzioniAdapter(cnn_parameters)).GetEsenzioneFromCodice(scrivicodice);
						if (esenzioni2 != null && esenzioni2.Count > 0)
						{
							nomeesenzione = esenzioni2[0].Nome;
							sigla_si = esenzioni2[0].Sigla;
						}
					}
					if (!string.IsNullOrEmpty(nome_esenzione_opt)) // il nome piu fedele nel caso ci fosse
                    {
						nomeesenzione = nome_esenzione_opt;
					}
                    var numesenzione = GetValueFromNode(node, "numero_esenzione");
					GetValueFromNode(node, "codice_icd9_cm");

					cart_paz_ese row = new cart_paz_ese();
					row.codice = pazientecodice;
					row.rowid = MilleBridgeUtility.getUid6();
					row.data_upd = now;
					row.time_last = now;
					row.data_open = getDataYYYY_MM_DD(data_rilascio).Value;
					// dese repeats the release date, and dscdese holds the expiry, which is null
					// when absent.
					row.dese = row.data_open;
					row.dscdese = getDataYYYY_MM_DD(data_scadenza);

					row.userid = userid_richiedente;
					row.cod_ese = scrivicodice;
					row.numese = normalizza(numesenzione, 26);
					row.motese = normalizza(nomeesenzione, 80);
					row.userid = userid_richiedente;
					row.sigla_si = sigla_si;

					jtable[nrecord] = row;
					nrecord++;
				}
			}
			catch (Exception e)
			{
				logger.Error("Errore lettura ESENZIONE : " + e.Message);
			}
			return jtable;
		}


		/// <summary>
		/// National codes (tipo_codice NAZ_IT) are converted by RGREngine for the region; any other
		/// type returns the input code unchanged.
		/// </summary>
		private string findCodiceMwEsenzione(string codiceesenzione, string tipo_codice, string codiceregione)
		{
			string scrivicodice = codiceesenzione;
			{
				if (tipo_codice.Equals("NAZ_IT"))
				{
					var rules = new RGREngine(null, codiceregione, null);
					scrivicodice = rules.CodiceEsenzioneRegToMw(codiceesenzione, codiceregione, "XXX");
                }
			}
			return scrivicodice;
		}

		/// <summary>
		/// Truncates to the column width and maps null or empty to null. Example: ("ABCDEF", 2)
		/// gives "AB", and ("", 5) gives null.
		/// </summary>
		private static string normalizza(string valore_colonna, int lunghezza_colonna)
		{
			if (string.IsNullOrEmpty(valore_colonna))
			{
				return null;
			}
			return valore_colonna.Substring(0, Math.Min(lunghezza_colonna, valore_colonna.Length));
		}
		// yyyy-MM-dd
		private static DateTime? getDataYYYY_MM_DD(string data)
		{
			// Reads the year, month and day at fixed positions 0-3, 5-6 and 8-9 without checking
			// the separators between them. Text shorter than ten characters or an impossible date
			// is caught and logged at debug level, and null is returned; empty input gives null
			// directly.
			DateTime? retval = null;
			try
			{
				if (!string.IsNullOrEmpty(data))
				{
					var anno = int.Parse(data.Substring(0, 4));
					var mese = int.Parse(data.Substring(5, 2));
					var giorno = int.Parse(data.Substring(8, 2));
					retval = new DateTime(anno, mese, giorno);
				}
			}
			catch (Exception e)
			{
				//SE la data è sbagliata pazienza
				logger.Debug("Errore getDataYYYY_MM_DD per data =" + data);
			}

			return retval;
		}

		/// <summary>
		/// Builds three linked tables from the PROBLEMA nodes. cart_problemi and cart_pazpbl get
		/// one row each per problem, sharing a rowid that is also their pb_code, and cart_descriz
		/// gets one row per ANNOTAZIONE_PROBLEMA carrying that pb_code. The two arrays are placed
		/// in the result before the loop, so after an exception the rows built so far are still
		/// returned while cart_descriz stays null.
		/// </summary>
		private Stru_problema leggiProblemi(XmlDocument doc)
		{
			Stru_problema ret;
			ret.cart_descriz = null;
			ret.cart_pazpbl = null;
			ret.cart_problemi = null;


			try
			{
				XmlNodeList nodesPblm = doc.SelectNodes(@"//Cartella_Completa/Elenco_problemi/PROBLEMA");
				cart_problemi[] cproblemi = new cart_problemi[nodesPblm.Count];
				cart_pazpbl[] cnospblm = new cart_pazpbl[nodesPblm.Count];
				List<cart_descriz> listdescriz = new List<cart_descriz>();
				int nposrec = 0;
				ret.cart_pazpbl = cnospblm;
				ret.cart_problemi = cproblemi;
				foreach (XmlNode node in nodesPblm)
				{
					var codice_icd9 = GetValueFromNode(node, "codice_icd9_cm");
					var data_inizio = GetValueFromNode(node, "data_inizio");
					GetValueFromNode(node, "datafine");
					
					var nome_problema = GetValueFromNode(node, "nome_problema");
					
					cart_problemi row = new cart_problemi();
					row.codice = pazientecodice;
					row.cp_code = codice_icd9;
					if (!string.IsNullOrEmpty(data_inizio) )
					{
						// The start date falls back to now when absent; a present but unparsable
						// one throws on .Value.
						row.data_open = getDataYYYY_MM_DD(data_inizio).Value;
					}else
					{
						row.data_open = now;
					}
					row.userid = userid_richiedente;
					// Problem rowids start with "1" and annotation rowids with "0", so the two
					// kinds never share a rowid even when the six-character uid repeats.
					row.rowid = "1" + MilleBridgeUtility.getUid(6);
					row.pb_code = row.rowid;
					row.data_upd = now;
					row.time_last = now;
					nome_problema = !string.IsNullOrEmpty(nome_problema) ? nome_problema.Substring(0, Math.Min(nome_problema.Length, 80)) : null;
					row.pr_descr = nome_problema;
					
					var lcart_pazpbl = new cart_pazpbl();
					lcart_pazpbl.nome_pbl = nome_problema;
					lcart_pazpbl.userid = userid_richiedente;
					lcart_pazpbl.rowid = row.rowid;
					lcart_pazpbl.pb_code = row.rowid;
					lcart_pazpbl.cp_code = codice_icd9;
					lcart_pazpbl.data_open = row.data_open;
					lcart_pazpbl.data_upd = now;
					lcart_pazpbl.time_last = now;
					lcart_pazpbl.data_registr = lcart_pazpbl.data_open;
					lcart_pazpbl.codice = pazientecodice;
					lcart_pazpbl.cp_code = codice_icd9;
					// Status is "A" when attivo is TRUE in any case after trimming, else "I";
					// a_lungo_termine equal to true in any case overrides both with "C".
					var pb_status = GetValueFromNode(node, "attivo").Trim().ToUpper().Equals("TRUE") ? "A" : "I";
					if (GetValueFromNode(node, "a_lungo_termine").ToLower().Equals("true"))
					{
						pb_status = "C";
					}
					lcart_pazpbl.pb_status = pb_status;


					cnospblm[nposrec] = lcart_pazpbl;
					cproblemi[nposrec] = row;
					nposrec++;


					XmlNodeList codNodes = node.SelectNodes("ANNOTAZIONE_PROBLEMA");
					int i = 0;
					if (codNodes.Count > 0)
					{
						cart_descriz[] tmpdescriz = new cart_descriz[codNodes.Count];

						foreach (XmlNode codNode in codNodes)
						{
							var data = GetValueFromNode(codNode, "data_registrazione");
							var des = GetValueFromNode(codNode, "testo_annotazione");
							cart_descriz lcart = new cart_descriz();
							lcart.codice = pazientecodice;
							lcart.userid = userid_richiedente;
							lcart.pb_code = row.rowid;
							lcart.de_descr = des;

							lcart.de_code = codice_icd9;
							lcart.rowid = "0" + MilleBridgeUtility.getUid(6);
							tmpdescriz[i] = lcart;
							i++;
						}

						for (int j = 0; j < tmpdescriz.Length; j++)
						{
							listdescriz.Add(tmpdescriz[j]);
						}

					}

				}
				// The annotations of all problems are copied into one array for the Tabelle field.
				cart_descriz[] listdescriz2 = new cart_descriz[listdescriz.Count];
				int k = 0;
				foreach (var codice in listdescriz)
				{
					listdescriz2[k] = codice;
					k++;
				}

				ret.cart_descriz = listdescriz2;
			}
			catch (Exception e)
			{
				logger.Error("Errore lettura PROBLEMA : " + e.Message);
			}

			return ret;
		}

		/// <summary>
		/// Connections are opened and disposed inside each method, and Dispose itself only
		/// suppresses finalization.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Evaluates nodePath as XPath relative to node and returns the InnerText of the first
		/// match. When nothing matches it returns string.Empty, so callers use string methods
		/// without a null check; a null node throws.
		/// </summary>
		private string GetValueFromNode(XmlNode node, string nodePath)
		{

			XmlNode pazienteNameNode = node.SelectSingleNode(nodePath);
			if (pazienteNameNode != null)
			{
				return pazienteNameNode.InnerText;
			}
			else
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Adds one property named after the runtime type of the first element. Its value is the
		/// whole list serialized as a JSON string, held as a string and not as a nested array. A
		/// null or empty list adds nothing and returns false.
		/// </summary>
		bool AddDataToSync<T>(JObject obj, IList lst)
		{
			if (lst != null && lst.Count > 0)
			{
				obj.Add(lst[0].GetType().Name, JsonConvert.SerializeObject(lst));
				return true;
			}
			return false;
		}

		/// <summary>
		/// Collects the built tables into one JSON object with one property per non-empty table;
		/// entries passed null add nothing. Returns "" when no table had rows.
		/// </summary>
		public string PatientLoad(Tabelle tabelle)
		{
			JObject json = new JObject();
			bool hasdata = false;
			using (var connection = CreateConnection())
			{
				hasdata |= AddDataToSync<famiglie>(json, (IList)null);
				hasdata |= AddDataToSync<autorizzazioni>(json, (IList)null);
				hasdata |= AddDataToSync<cart_accert>(json, tabelle.cart_accert);
				hasdata |= AddDataToSync<cart_certif>(json, (IList)null);
				hasdata |= AddDataToSync<cart_concessioni_pip>(json, tabelle.cart_concessioni_ppip);
				hasdata |= AddDataToSync<cart_consig>(json, (IList)null);
				hasdata |= AddDataToSync<cart_descriz>(json, tabelle.cart_descriz);
				hasdata |= AddDataToSync<cart_gero_camp>(json, (IList)null);
				hasdata |= AddDataToSync<cart_impegnative>(json, (IList)null);
				hasdata |= AddDataToSync<cart_incent>(json, tabelle.cart_incent);
				hasdata |= AddDataToSync<cart_intoll>(json, tabelle.cart_intoll);
				hasdata |= AddDataToSync<cart_mlocal>(json, (IList)null);
				hasdata |= AddDataToSync<cart_origine_accert>(json, (IList)null);
				hasdata |= AddDataToSync<cart_paz_ese>(json, tabelle.cart_paz_ese);
				hasdata |= AddDataToSync<cart_pazpbl>(json, tabelle.cart_paz_pbl);
				hasdata |= AddDataToSync<cart_press>(json, tabelle.cart_press);
				hasdata |= AddDataToSync<cart_problemi>(json, tabelle.cart_problemi);
				hasdata |= AddDataToSync<cart_profilo>(json, (IList)null);
				hasdata |= AddDataToSync<cart_registri>(json, (IList)null);
				hasdata |= AddDataToSync<cart_riabil>(json, (IList)null);
				hasdata |= AddDataToSync<cart_righe_impegnative>(json, (IList)null);
				hasdata |= AddDataToSync<cart_scadenze>(json, tabelle.cart_scadenze);
				hasdata |= AddDataToSync<cart_terap>(json, tabelle.cart_terap);
				hasdata |= AddDataToSync<cart_vaccini>(json, tabelle.cart_vaccini);
				hasdata |= AddDataToSync<cart_visite>(json, tabelle.cart_visite);
				hasdata |= AddDataToSync<cart_virtual>(json, (IList)null);
				hasdata |= AddDataToSync<pazienti>(json, tabelle.pazienti);
				hasdata |= AddDataToSync<nos_002>(json, tabelle.nos_002);
				hasdata |= AddDataToSync<cart_immagini>(json, tabelle.cart_immagini);
				hasdata |= AddDataToSync<ut_story>(json, (IList)null);
			}
			if (hasdata)
			{
				return json.ToString();
			}
			else
			{
				return string.Empty;
			}
		}


		// yyyy-MM-dd HH:mm:ss.fff
		public DateTime GetMwXtac(string codicepaziente, ref string idCartella, ref string cftitolareremoto,ref string versionexsd)
		{
			// Reads back the XTAC row written by scriviImmagini and returns the acquisition time
			// stored in its XML. It also hands back the folder id, the remote holder's fiscal code
			// and the XSD version, "1.0" when absent. On any error, including zero or several
			// matching rows, it logs the error and returns the instance's now, leaving the ref
			// values unchanged.
			List<cart_immagini> records = null;
			DateTime retval = now;
			try
			{
				string sql = "select * from cart_immagini ";
				Elvetia.SqlFilter.Criterion.ICriterion filterMW = Elvetia.SqlFilter.Criterion.Restrictions.And(new Elvetia.SqlFilter.Criterion.ICriterion[] {
					Elvetia.SqlFilter.Criterion.Restrictions.Eq("codice", DbType.String,codicepaziente) ,
					Elvetia.SqlFilter.Criterion.Restrictions.Eq("rowid", DbType.String, "mw-xtac") ,
					Elvetia.SqlFilter.Criterion.Restrictions.Eq("tabella", DbType.String, "paziente") ,
					Elvetia.SqlFilter.Criterion.Restrictions.Eq("tipo", DbType.String, "X") 
					});
				records = LoadData<cart_immagini>(sql,filterMW);

				if( 1 != records.Count)
				{
					throw new Exception("Errore nella ricerca della mw-xtac in cart_immagini ");
				}
				var xmlstring = records[0].dati;
				if( string.IsNullOrEmpty(xmlstring))
                {
					throw new Exception("cart_immagini.dati non valorizzato in mw-xtac");

				}
				var doc = new System.Xml.XmlDocument();
				doc.LoadXml(xmlstring);
				var nodeDati = doc.SelectSingleNode("//DatiImportazione");
				//2024-09-18 17:29:21.346
				var val = GetValueFromNode(nodeDati, "datatime_acquisizione_cartella"); // il nodo esiste sepmre
				// Fixed positions of yyyy-MM-dd HH:mm:ss.fff: year 0-3, month 5-6, day 8-9, hour
				// 11-12, minute 14-15, second 17-18, and milliseconds from index 20 to the end,
				// which the template writes as three digits.
				var ayear= val.Substring(0,4);
                var amonth = val.Substring(5, 2);
				var aday = val.Substring(8, 2);
				var ahour = val.Substring(11, 2);
				var amin = val.Substring(14, 2);
				var asec = val.Substring(17, 2);
				var amilli = val.Substring(20);

				var year = int.Parse(ayear);
				var month = int.Parse(amonth);
				var day = int.Parse(aday);
				var hour = int.Parse(ahour);
				var min = int.Parse(amin);
				var sec = int.Parse(asec);
				var milli = int.Parse(amilli);
				retval = new DateTime(year, month, day, hour, min, sec , milli);
				idCartella = GetValueFromNode(nodeDati, "idCartella");
				cftitolareremoto = GetValueFromNode(nodeDati, "cfTitolareRemoto");
				var value = GetValueFromNode(nodeDati, "versione");
				versionexsd = string.IsNullOrEmpty(value) ? "1.0" : value;
				logger.Debug($"GetMwXtac codicepaziente {codicepaziente} idCartella {idCartella} cftitolareremoto {cftitolareremoto}");
            }
			catch (Exception e)
			{
				logger.Error(e);
			}

			return retval;

		}


		/// <summary>
		/// Runs the query with the filter applied by Provider.GetReader and maps every row to T;
		/// reader and connection are closed before the list is returned.
		/// </summary>
		internal List<T> LoadData<T>(string sql, Elvetia.SqlFilter.Criterion.ICriterion filter, string sortAndGroup = null)
		{
			using (DbConnection connection = CreateConnection())
			{
				using( DbDataReader reader = Provider.GetReader(connection, sql, filter, sortAndGroup))
                {
					return MilleBridgeUtility.DataReaderMapToList<T>(reader);
				}
			}
		}

		/// <summary>
		/// Sync for backend
		/// </summary>
		public string PatientLoad(string codice_, DateTime time_rilascio)
		{
			// Builds incremental sync JSON for one patient: from each listed table, the rows whose
			// time_last and data_upd are both after time_rilascio. cart_pazpbl also needs the
			// data_open condition, and vaccines are limited to rows with va_data. Unlike the
			// Tabelle overload, this returns "{}" rather than "" when nothing changed. Errors are
			// logged and rethrown.
			JObject json = new JObject();
			bool hasdata = false;
			try
			{
				string codice = codice_;
				bool bcodice_utenza = false;
				using (var connection = CreateConnection())
				{
					hasdata |= AddDataToSync<cart_accert>(json, reader(connection, "cart_accert", codice, time_rilascio, bcodice_utenza));
                    hasdata |= AddDataToSync<cart_certif>(json, reader(connection, "cart_certif", codice, time_rilascio, bcodice_utenza));
                    hasdata |= AddDataToSync<cart_concessioni_pip>(json, reader(connection, "cart_concessioni_pip", codice, time_rilascio));
                    hasdata |= AddDataToSync<cart_descriz>(json, reader(connection, "cart_descriz", codice, time_rilascio, bcodice_utenza));
                    hasdata |= AddDataToSync<cart_incent>(json, reader(connection, "cart_incent", codice, time_rilascio, bcodice_utenza));
                    hasdata |= AddDataToSync<cart_intoll>(json, reader(connection, "cart_intoll", codice, time_rilascio, bcodice_utenza));
                    hasdata |= AddDataToSync<cart_paz_ese>(json, reader(connection, "cart_paz_ese", codice, time_rilascio));
                    hasdata |= AddDataToSync<cart_pazpbl>(json, reader(connection, "cart_pazpbl", codice, time_rilascio,true));
                    hasdata |= AddDataToSync<cart_press>(json, reader(connection, "cart_press", codice, time_rilascio, bcodice_utenza));

                    hasdata |= AddDataToSync<cart_terap>(json, reader(connection, "cart_terap", codice, time_rilascio, bcodice_utenza));
                    hasdata |= AddDataToSync<cart_vaccini>(json, readerVaccini(connection, "cart_vaccini", codice, time_rilascio));
                    hasdata |= AddDataToSync<pazienti>(json, readerPazienti(connection, codice, time_rilascio));
                    hasdata |= AddDataToSync<nos_002>(json, reader(connection, "nos_002", codice, time_rilascio));
				}

			}catch(Exception e)
			{
				logger.Error(" Errore PatientLoad " + e.Message);
				throw e;
			}
			return json.ToString();
		}
		/// <summary>
		/// The same incremental export, limited to pazienti and nos_002.
		/// </summary>
		public string LightPatientLoad(string codice_, DateTime time_rilascio)
		{
			JObject json = new JObject();
			bool hasdata = false;
			try
			{
				string codice = codice_;
				using (var connection = CreateConnection())
				{
					hasdata |= AddDataToSync<pazienti>(json, readerPazienti(connection, codice, time_rilascio));
					hasdata |= AddDataToSync<nos_002>(json, reader(connection, "nos_002", codice, time_rilascio));
				}

			}
			catch (Exception e)
			{
				logger.Error(" Errore PatientLoad " + e.Message);
				throw e;
			}
			return json.ToString();
		}
		/// <summary>
		/// Selects the patient's own pazienti row only when it changed after time_rilascio. It also
		/// selects the row of the family head (code_capo of the patient's cod_fam) whatever its
		/// timestamps. A patient who heads its own family appears once, under the timestamp rule.
		/// </summary>
		private DbDataReader readerPazienti(DbConnection connection, string codice, DateTime time_rilascio)
		{
			string sql = "select p.* from nos_002 n left outer join famiglie f on n.cod_fam = f.cod_fam " +
				"join pazienti p on n.codice = p.codice or p.codice = f.code_capo " +
				"where n.codice = @codice " +
				"and (n.codice = p.codice and p.time_last > @time_last and p.data_upd > @time_last " +
				"or n.codice <> p.codice)";
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("@codice", codice);
			parameters.Add("@time_last", time_rilascio);
			parameters.Add("@data_upd", time_rilascio);
			return reader(connection, sql, parameters);
		}

		/// <summary>
		/// Incremental select of one table by codice, with both timestamps after time_rilascio.
		/// table_name is concatenated into the SQL, and the callers here pass literal table names.
		/// bdataopen adds the condition data_open + 1 &gt;= time_rilascio.
		/// </summary>
		private DbDataReader reader(DbConnection connection, string table_name, string codice, DateTime time_rilascio , bool bdataopen =false)
		{
			string sql = "select * from " + table_name + " where codice = @codice " +
				" and time_last > @time_last and data_upd > @data_upd";
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("@codice", codice);
			parameters.Add("@time_last", time_rilascio);
			parameters.Add("@data_upd", time_rilascio);
			if (bdataopen)
			{
				sql += " and data_open +1 >= @data_open";
				parameters.Add("@data_open", time_rilascio);
			}
			return reader(connection, sql, parameters);
		}

		/// <summary>
		/// Same as reader but restricted to vaccine rows whose va_data is set.
		/// </summary>
		private DbDataReader readerVaccini(DbConnection connection, string table_name, string codice, DateTime time_rilascio , bool bdataopen = false)
		{
			string sql = "select * from " + table_name + " where codice = @codice" +
				" and va_data is not null " +
				"  and time_last > @time_last and data_upd > @data_upd";
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("@codice", codice);
			parameters.Add("@time_last", time_rilascio);
			parameters.Add("@data_upd", time_rilascio);
			if (bdataopen)
			{
				sql += " and data_open +1 >= @data_open";
				parameters.Add("@data_open", time_rilascio);
			}
			return reader(connection, sql, parameters);
		}

		/// <summary>
		/// Reader overload: disposes the reader after mapping its rows to T, then adds the same
		/// string-valued property as the list overload when there is at least one row.
		/// </summary>
		bool AddDataToSync<T>(JObject obj, System.Data.Common.DbDataReader reader)
		{
			IList lst = null;
			using (reader)
				lst = MilleBridgeUtility.DataReaderMapToList<T>(reader);
			if (lst.Count > 0)
			{
				obj.Add(lst[0].GetType().Name, JsonConvert.SerializeObject(lst));
				return true;
			}
			return false;
		}


		/// <summary>
		/// Looks up a risk-category description for the region. It checks tbl_attributi first and,
		/// when that finds nothing, the static categorie_rischio cache, which is loaded from the
		/// native vaccini_categorie_rischio table the first time it is needed. Returns "" when
		/// neither source has the code.
		/// </summary>
		public unsafe string GetCategoriaRischio(string codicecategoria)
		{
		
            string categoria = "";
            using (DbConnection conn = CreateConnection())
            {
                using (DbCommand cmd = conn.CreateCommand())
                {

                    logger.Debug("Ricerca categoria in tblattributi");

                    cmd.CommandText = "SELECT descrizione FROM tbl_attributi WHERE tabella = 'categoria_rischio' AND attributo = 'cod_reg' AND regione=@regione AND codice= @codice";
                    AddParameter(cmd, "@regione", DbType.String, codiceregione ?? string.Empty);
                    AddParameter(cmd, "@codice", DbType.String, codicecategoria ?? string.Empty);

                    // Only the first row's value is taken.
                    using (DbDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
							categoria = reader[0].ToString();
                            break;//unico campo disponibile
                        }
                       
                    }
                }
            }

            if (string.IsNullOrEmpty(categoria))
            {
                // The cache is filled only while it is empty. The requested category is picked up
                // during that fill, and later calls read the dictionary.
                if (categorie_rischio.Count == 0)
                {
                    logger.Debug("Ricerca categoria in millecab");

                    int nrow = 0;
                    string valore_colonnaTipoComponente = string.Empty;
                    string codicecategoria_locale = string.Empty;
                    string lista_regioni_escluse = string.Empty;
                    string lista_regioni_incluse = string.Empty;
                    int nrecord = 0;
                    try
                    {
                        nrecord = millecab_row_count("vaccini_categorie_rischio");
                            for (; nrow <= nrecord; nrow++)
                            {
                                // avendo dichiarato il declspec così "bstr_t GetString (BSTR Param1, int Param2); sono costretto a passare per string ahimeh 
                                valore_colonnaTipoComponente = new string(millecab_get_item_string("vaccini_categorie_rischio", nrow, "nome"));
                                lista_regioni_escluse = new string(millecab_get_item_string("vaccini_categorie_rischio", nrow, "lista_regioni_escluse"));
                                lista_regioni_incluse = new string(millecab_get_item_string("vaccini_categorie_rischio", nrow, "lista_regioni_incluse"));
                                codicecategoria_locale = new string(millecab_get_item_string("vaccini_categorie_rischio", nrow, "id_categoria"));
                                logger.Debug(String.Format(" nome {0} id {3} incluse {1}  escluse {2} " , valore_colonnaTipoComponente ,lista_regioni_incluse, lista_regioni_escluse, codicecategoria_locale));
                                // A row is kept when the region is not in its excluded list and
                                // the included list is either empty or contains it. Both checks
                                // are substring tests on the list text. A repeated id_categoria
                                // makes Add throw, and the exception is rethrown.
                                if (string.IsNullOrEmpty(lista_regioni_escluse) || ! lista_regioni_escluse.Contains(codiceregione))
                                {
                                    if (string.IsNullOrEmpty(lista_regioni_incluse) || lista_regioni_incluse.Contains(codiceregione))
                                    {
                                    categorie_rischio.Add(codicecategoria_locale, valore_colonnaTipoComponente);
                                    if (codicecategoria_locale.Equals(codicecategoria))
                                    {
                                        categoria = valore_colonnaTipoComponente;
                                    }
                                }
                                }
                            }
                            
                    }
                    catch (Exception e)
                    {
                        throw e;
                    }
                }
                else
                {
                    if (categorie_rischio.ContainsKey(codicecategoria))
                    {
                        
						categoria = categorie_rischio[codicecategoria];

					}
                }
            }
            return categoria;
        }
		

		/// <summary>
		/// Deletes a remote holder's guest user and figure rows by fiscal code, but only when no
		/// patient is still assigned through nos_002.pa_medi to a guest user with that code;
		/// otherwise it commits without deleting. Empty input returns false at once. When no user
		/// is found for the code, the exception is logged and rethrown before Commit.
		/// </summary>
		public bool DeleteUser(string cf_titolareremoto)
		{
			if (string.IsNullOrEmpty(cf_titolareremoto))
			{
				return false;
			}
			bool ret = false;
			int ncart_impegnative = 0;
			try
			{
				using (DbConnection conn = CreateConnection())
				{

					using (DbTransaction t = conn.BeginTransaction())
					{
						// Counts patients linked through nos_002.pa_medi to guest users with this
						// fiscal code.
						string sql = "select count(p.codice) from pazienti p , nos_002 as n , users as u ";
						sql += @"where p.codice = n.codice and n.pa_medi = u.userid and u.sono_ospite = 'S' and u.ut_cf = @ut_cf";

						using (DbCommand command = conn.CreateCommand())
						{
							command.CommandText = sql;
							AddParameter(command, "@ut_cf", DbType.String, cf_titolareremoto);
							ncart_impegnative = Convert.ToInt32(command.ExecuteScalar());
						}

						if (0 == ncart_impegnative)
						{

							var proxy = new MilleDbStorage(cnn_parameters);
							var userdata = proxy.LoadUserInfoByCF(cf_titolareremoto);
							if (userdata != null && ! string.IsNullOrEmpty(userdata.userid))
							{
								DbCommand cmd = conn.CreateCommand();
								cmd.Transaction = t;

								// Figure rows are removed by the userid found for the fiscal code,
								// and users rows by the fiscal code together with sono_ospite 'S'.
								cmd.CommandText = "DELETE FROM FIGURE WHERE FI_MEDI=@fi_medi";
								AddParameter(cmd, "@fi_medi", DbType.String, userdata.userid);
								cmd.CommandType = CommandType.Text;
								cmd.ExecuteNonQuery();

								DbCommand cmdTwo = conn.CreateCommand();
								cmdTwo.Transaction = t;
								cmdTwo.CommandText = "DELETE FROM USERS  WHERE SONO_OSPITE ='S' AND UT_CF=@ut_cf";
								AddParameter(cmdTwo, "@ut_cf", DbType.String, cf_titolareremoto);
								cmdTwo.CommandType = CommandType.Text;
								cmdTwo.ExecuteNonQuery();
							}
							else
							{
								throw new Exception("Errore nella ricerca della users per cf ="+ cf_titolareremoto);
							}
						}
						t.Commit();
					}
				}

			}
			catch( Exception e)
            {
				logger.Error(this, e);
				throw e;

            }
			return ret;
		}



		/// <summary>
		/// Clears the continuous-therapy flag on each flagged prescription of the patient that has
		/// a newer flagged row with the same co_codifa and co_des, so only the latest keeps 'C'.
		/// Example: three flagged rows of one drug opened at t1 &lt; t2 &lt; t3 lose the flag on t1
		/// and t2. Returns the number of rows changed.
		/// </summary>
		public int adjustContinuos(string codicepaziente)
		{
			using (DbConnection connection = CreateConnection())
			{
				using (DbCommand command = connection.CreateCommand())

				{
					string sql = @"update cart_terap 
 set te_c_flag = null
 where te_c_flag = 'C' and codice = @codicepaziente 
 and exists(select 1 from cart_terap as o
                    where o.codice = cart_terap.codice and o.co_codifa = cart_terap.co_codifa and 
o.co_des = cart_terap.co_des and o.data_open > cart_terap.data_open and o.te_c_flag = 'C'
                    )";

					AddParameter(command,"@codicepaziente", DbType.String, codicepaziente);
					command.CommandText = sql;
					command.CommandType = CommandType.Text;
					command.Prepare();
					return command.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Static municipality search by name that returns the ISTAT code of the first result, or
		/// null when there is none.
		/// </summary>
		public static string GetCodiceMwComuneFromDenominazione(string denominazione, DBConnectionParams backEnd)
		{
			var comuni = ((MilleBridge.Adapter.Interface.IComuniAdapter<Eu.Teltaza.MilleCommons.Beans.ICity>)new MilleBridge.Adapter.ComuniAdapter(backEnd)).GetComuniFromDescrizione(denominazione,true,"10");
			if( comuni.Count == 0)
			{
				return null;
			}
			return comuni[0].CodiceIstat;

		}

        /// <summary>
        /// Returns the cp_code of the patient's cart_pazpbl row whose rowid matches, or "" when
        /// none does; errors are logged and rethrown. Rows created by leggiProblemi have a rowid
        /// equal to their pb_code.
        /// </summary>
        internal string GetProblemaIcd9(string codicepaziente, string pb_code)
        {
            string valore = string.Empty;
            try
            {

                using (DbConnection conn = this.CreateConnection())
                {
                    using (DbCommand cmd = conn.CreateCommand())
                    {
                        logger.Debug(string.Format("Ricerca problema rowid {0} in cart_pazpbl" , pb_code));

                        cmd.CommandText = "select cp_code from cart_pazpbl where rowid = @rowid and codice = @codice";
                        AddParameter(cmd, "@rowid", DbType.String, pb_code ?? string.Empty);
                        AddParameter(cmd, "@codice", DbType.String, codicepaziente ?? string.Empty);

                        using (DbDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                valore = reader[0].ToString();
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
				logger.Error(e.Message);
                throw e;
            }

            return valore;
        }

        /// <summary>
        /// Same lookup keyed by pb_code instead of rowid, returning both cp_code and nome_pbl. With
        /// several matches the last row read wins, and with none both stay "".
        /// </summary>
        internal void GetProblema(string codicepaziente, string pb_code, out string cp_code, out string descrizione)
        {
            descrizione = string.Empty;
			cp_code = string.Empty;
            try
            {

                using (DbConnection conn = this.CreateConnection())
                {
                    using (DbCommand cmd = conn.CreateCommand())
                    {
                        logger.Debug(string.Format("Ricerca problema rowid {0} in cart_pazpbl", pb_code));

                        cmd.CommandText = "select cp_code, nome_pbl from cart_pazpbl where pb_code = @pb_code and codice = @codice";
                        AddParameter(cmd, "@pb_code", DbType.String, pb_code ?? string.Empty);
                        AddParameter(cmd, "@codice", DbType.String, codicepaziente ?? string.Empty);

                        using (DbDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                cp_code = reader["cp_code"].ToString();
                                descrizione = reader["nome_pbl"].ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
				logger.Error(e.Message );
                throw e;
            }
        }
    }
}
