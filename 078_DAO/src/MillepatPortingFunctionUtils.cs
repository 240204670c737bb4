/*
 * Provides static helpers that read and write machine registry options and build drug description
 * strings from database lookups. For PC options, the two option helpers split a key at its last
 * backslash: the part before it becomes a subkey under registroroot(), and the part after it
 * becomes the value name. The administrative option type maps a fixed set of names to local
 * folders. The two description builders open a MilleDbStorage for each call and append text based
 * on region or DPC rows.
 */
using System;
using System.Linq;
using log4net;
using Microsoft.Win32;
using MilleBridge;
using MilleBridge.Adapter;

public class MillepatPortingFunctionUtils
{
    private static ILog logger = LogManager.GetLogger(typeof(MillepatPortingFunctionUtils));
    private const string DEF_PA_OSSIGENO = "279900";
    private const string lista_atc_antipsicotici_pt_calabria = "N05AH03,N05AH04,N05AH05,N05AX08,N05AX12";

    /// <summary>
    /// Only Opzione_PC and DB_Dati_Amm produce a value. Any other option type returns an empty
    /// string.
    /// </summary>
    public static string get_opzione_no_hldc(Beans.TipoOpzione tipo_opzione, string chiave)
    {
        string o = "";
        string mastchiave = "";
        int i = 0;
        if (tipo_opzione == Beans.TipoOpzione.Opzione_PC)
        {
            // Scans right to left with 1-based positions.
            // "Gestore_Invio_Ricezione\\DownloadRefertiPath" gives subkey
            // "\Gestore_Invio_Ricezione" and value name "DownloadRefertiPath". A key with no
            // backslash leaves the subkey empty and reads from the root key.
            for (i = chiave.Length; i >= 1; i += -1)
            {
                if (MillepatPortingStringUtils.mid(chiave, i, 1) == "\\")
                {
                    mastchiave = MillepatPortingStringUtils.left(chiave, i - 1);
                    chiave = MillepatPortingStringUtils.mid(chiave, i + 1);
                    if (MillepatPortingStringUtils.left(mastchiave, 1) != "\\")
                        mastchiave = "\\" + mastchiave;
                    break;
                }
            }
        }

        if (tipo_opzione == Beans.TipoOpzione.Opzione_PC)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(registroroot() + mastchiave))
            { //HKEY_LOCAL_MACHINE\\SOFTWARE\\Elvetia-Teltaza\\Gestore_Invio_Ricezione,"DownloadRefertiPath",""
                if (key != null)
                    o = key.GetValue(chiave) as string;
                else
                    logger.Warn("MasterKey not found for subKey mcchn_idntfctr");
            }
        }
        else if (tipo_opzione == Beans.TipoOpzione.DB_Dati_Amm)
        {
            // Names are compared after lowercasing, so they are case-insensitive. An unknown name
            // returns an empty string.
            string szRet = chiave.ToLower();
            if (szRet == "download_dir")
                o = get_opzione_no_hldc(Beans.TipoOpzione.Opzione_PC, "Gestore_Invio_Ricezione\\DownloadRefertiPath");
            else if (szRet == "windows_dir")
                o = System.Environment.SystemDirectory;
            else if (szRet == "mw_dir")
                o = AppDomain.CurrentDomain.BaseDirectory;
            else if (szRet == "temp_dir")
                o = AppDomain.CurrentDomain.BaseDirectory + "\\" + "temp";
            else if (szRet == "temp_guid_dir")
                o = AppDomain.CurrentDomain.BaseDirectory + "\\" + "temp" + "\\" + Guid.NewGuid().ToString();

        }
        return o;
    }

    /// <summary>
    /// Only Opzione_PC is written. The key is split exactly as in get_opzione_no_hldc.
    /// </summary>
    public static void set_opzione_no_hldc(Beans.TipoOpzione tipo_opzione, string chiave, string valore)
    {
        string mastchiave = "";
        int i = 0;
        if (tipo_opzione == Beans.TipoOpzione.Opzione_PC)
        {
            for (i = chiave.Length; i >= 1; i += -1)
            {
                if (MillepatPortingStringUtils.mid(chiave, i, 1) == "\\")
                {
                    mastchiave = MillepatPortingStringUtils.left(chiave, i - 1);
                    chiave = MillepatPortingStringUtils.mid(chiave, i + 1);
                    if (MillepatPortingStringUtils.left(mastchiave, 1) != "\\")
                        mastchiave = "\\" + mastchiave;
                    break;
                }
            }
        }

        if (tipo_opzione == Beans.TipoOpzione.Opzione_PC)
        {
            // The subkey is opened writable. A missing subkey is only logged, and nothing is
            // created.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(registroroot() + mastchiave, true))
            { //HKEY_LOCAL_MACHINE\\SOFTWARE\\Elvetia-Teltaza\\Gestore_Invio_Ricezione,"DownloadRefertiPath",""
                if (key != null)
                    key.SetValue(chiave, valore);
                else
                    logger.Warn("MasterKey not found for subKey mcchn_idntfctr");
            }
        }
    }

    public static string registroroot()
    {
        return @"SOFTWARE\\Elvetia-Teltaza";
    }

    /// <summary>
    /// Doubles single quotes so that the value can sit inside the quoted SQL literals below.
    /// </summary>
    private static string sqlEscape(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// The text is only a WHERE clause, and only the row count is used. Codes are matched by
    /// prefix: region key, then the user's ut_usl, then "%". The minsan must also appear in the
    /// extended text. For example, one match with minsan "012345678" gives " DPC AIC:012345678",
    /// with a leading space.
    /// </summary>
    public static string getDescrizioneEstesaDpc(string minsan, string userid, Utility.DBConnectionParams _backEnd)
    {
        string descrizione = string.Empty;
        using (MilleDbStorage db = new MilleDbStorage(_backEnd))
        {
            string sSql = " record_attivo = 'S' and tipo = 'DPC' and codice ilike (select chiave1 From elenco_tabelle where tabella = 'opzioni\\regione') || "
                + "(select ut_usl from users where userid =  '" + sqlEscape(userid) + "') ||'%' and estesa ilike '%" + sqlEscape(minsan) + "%' order by codice";
            int nVociDPC = db.LoadTableGenericaInfoWithSql(sSql).Count;
            if (nVociDPC > 0)
                descrizione += " DPC";
            // Minsan codes starting with "XX" get no AIC suffix.
            if (MillepatPortingStringUtils.left(minsan, 2) != "XX")
                descrizione += " AIC:" + minsan;
        }

        return descrizione;
    }

    /// <summary>
    /// Returns codice unchanged unless a region rule applies, in which case it returns "1".
    /// </summary>
    public static string getDescrizioneEstesaRegistroUsl(Beans.Farmaco farmaco, string userid, string codice, Utility.DBConnectionParams _backEnd)
    {
        string descrizione = codice;
        using (MilleDbStorage db = new MilleDbStorage(_backEnd))
        {
            string codiceRegione = db.GetRecuperaCodiceRegione();
            if ("160" == codiceRegione || "150" == codiceRegione)
            {
                // For regions "160" and "150", both the active ingredient code and the form code
                // "AX" must match.
                if (DEF_PA_OSSIGENO.Equals(farmaco.Principio_Attivo.CodicePrincipioAttivo) && "AX".Equals(farmaco.CodiceFormaFarmaceutica))
                    descrizione = "1";
            }
            if (codiceRegione == "180")
            {
                // The ATC code must equal one of the codes in the comma list.
                if (lista_atc_antipsicotici_pt_calabria.Split(',').Contains(farmaco.ATC.CodiceAtc))
                    descrizione = "1";
            }
        }

        return descrizione;
    }
}
