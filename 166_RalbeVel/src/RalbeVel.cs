/*
 * Serves as the single entry point: it checks an API key, parses JSON parameters and dispatches by
 * algorithm id to in-process calculators, each returning a JSON string. Ids not in the switch go
 * to an external native library that sits next to this assembly and is loaded through ImportMethod
 * on every call. If that file is absent, such ids yield a Results with found false. Parameter text
 * is altered by a regular expression before parsing, and a parse failure continues with an empty
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using RalbeVel.Algorithms;
using Newtonsoft.Json;

namespace RalbeVel
{
    
    public class RalbeVel : IRalbeVel
    {
        // Set di API Key valide definito a tempo di compilazione
        private static readonly HashSet<string> ValidApiKeys = new HashSet<string>
        {
            "API_KEY_PLACEHOLDER_1",
            "API_KEY_PLACEHOLDER_2",
        };
        /// <summary>
        /// Returns a calculator's JSON, the native library's string, or a plain-text message for an
        /// unknown non-empty key.
        /// </summary>
        public string ExecuteAlgorithm(string algorithmId, string jsonParameters,string apiKey)
        {
            if (!(String.IsNullOrEmpty(apiKey)))
            {
                // A rejected key returns plain text rather than JSON, before any file or parameter
                // work.
                if (!ValidApiKeys.Contains(apiKey))
                {
                    return "API key non corretto";
                }
            }

            // The library path is built from the folder of the executing assembly, not from the
            // working directory.
            String currentDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            String dllName = "ZenvevanAlert.dll";
            String fullPath = Path.Combine(currentDir, dllName);
            bool alertenable = true;
            // Verifica se il file esiste prima di provare a caricarlo
            if (!File.Exists(fullPath))
            {
                // A missing file is not an error. It only switches the default branch to the found
                // false result.
                alertenable = false;
            }
            else 
            {
                // A file that exists but cannot be loaded, or lacks the ExecuteFunction export,
                // throws and stops the whole call, even for ids handled in-process.
                if (!ImportMethod.Load(fullPath))
                {
                    throw new Exception("Problema a caricare la DLL.");
                }
            }
            String output;
            Dictionary<String, Object> parameters = null;
            try
            {
                // Before parsing, every backslash is replaced with a comma and a space unless it
                // follows another backslash or precedes one of \ / " ' b f n r t u. So "C:\Dati"
                // becomes "C:, Dati", while \n and \\ are kept.
                parameters = JsonConvert.DeserializeObject<Dictionary<String, Object>>(Regex.Replace(jsonParameters, "(?<!\\\\)\\\\(?![\\\\\\/\\\"'bfnrtu])", ", "));

            }
            catch (JsonException je)
            {
                // After a parse failure the dictionary is empty, so calculators that index
                // required keys will throw. MessageBox.Show blocks until the user closes it.
                parameters = new Dictionary<string, object>();
                Console.WriteLine("Fallimento nel passaggio dei parametri JSON: " + je.Message);
                System.Windows.Forms.MessageBox.Show(je.Message);
            }
            
            // Ids are matched exactly and case-sensitively; any id not listed falls to the default
            // branch.
            switch (algorithmId)
            {
                case "bmi":
                    output = Bmi.Do(parameters);
                    break;
                case "bmi_esteso":
                    output = Bmi.DoEsteso(parameters);
                    break;
                case "peso_ideale_1":
                    output = PesoIdeale1.Do(parameters);
                    break;
                case "clearance_creatinina_cc_min_cockroft_gault_modificata":
                    output = ClearanceCreatininaCCMinCockroftGaultModificata.Do(parameters);
                    break;
                case "clearance_creatinina_cc_min_cockroft_gault_peso_reale":
                    output = ClearanceCreatininaCockroftGault.Do(parameters);
                    break;
                case "gfr_secondo_mdrd":
                    output = GfrSecondoMdrd.Do(parameters);
                    break;
                case "gfr_secondo_ckd_epi":
                    output = GfrSecondoCkdEpi.Do(parameters);
                    break;
                case "gfr_secondo_ckd_epi_under25":
                    output = GfrSecondoCkdEpiUnder25.Do(parameters);
                    break;
                case "gfr_secondo_ckd_epi_under16":
                    output = GfrSecondoCkdEpiUnder16.Do(parameters);
                    break;
                case "gfr_secondo_ckd_epi_over70":
                    output = GfrSecondoCkdEpiOver70.Do(parameters);
                    break;
                case "alcool_audit":
                    output = AlcoolAudit.Do(parameters);
                    break;
                case "audit_c":
                    output = AuditC.Do(parameters);
                    break;
                case "test_hamilton_scala_depressione":
                    output = TestHamilton.Do(parameters);
                    break;
                case "test_adl_katz_1970_deprecato":
                    output = TestVari.Do(parameters);
                    break;
                case "test_adl_kuriansky_gurland_1976":
                    output = TestAdlKurianskyGurland1976.Do(parameters);
                    break;
                case "test_mini_mental_state_examination":
                    output = TestMMSE.Do(parameters);
                    break;
                case "test_hachinski_ischemic_score":
                    output = TestHachinskiIschemicScore.Do(parameters);
                    break;
                case "test_valutazione_stato_mentale_pfeiffer":
                    output = TestValutazionePfeiffer.Do(parameters);
                    break;
                case "grado_dipendenza_da_nicotina":
                    output = FumoGradoDipendenza.Do(parameters);
                    break;
                case "fumo_motivazione_alla_cessazione":
                    output = FumoMotivazioneCessazione.Do(parameters);
                    break;
                case "test_fototipo":
                    output = TestFototipo.Do(parameters);
                    break;
                case "test_adl_katz_1970":
                    output = TestAdlKatz1970.Do(parameters);
                    break;
                case "test_iadl_lawton_e_brody_1969":
                    output = TestIadlLawtonEBrody1969.Do(parameters);
                    break;
                case "asma_stadiazione_pretrattamento":
                    output = AsmaStadiazionePretrattamento.Do(parameters);
                    break;
                case "questionario_cat":
                    output = QuestionarioCat.Do(parameters);
                    break;
                case "questionario_mmrc":
                    output = QuestionarioMmrc.Do(parameters);
                    break;
                case "bpco_stadio_spirometrico":
                    output = BpcoStadioSpirometrico.Do(parameters);
                    break;

                case "appropriatezza_prescrittiva":
                    output = Appropriatezza.Do(parameters);
                    break;
                case "ipertensione_grado":
                    output = IpertensioneGrado.Do(parameters);
                    break;
                case "alert_allergie_intolleranze":
                    output = AlertAllergieIntolleranze.Do(parameters);
                    break;
                case "interazione_farmaci":
                    output = InterazioneFarmaci.Do(parameters);
                    break;
                case "conversione_emoglobina_glicata_a_%":
                    output = ConversioneGlicataAPerc.Do(parameters);
                    break;
                case "conversione_emoglobina_glicata_a_mmol_mol":
                    output = ConversioneGlicataAMmolMol.Do(parameters);
                    break;
                case "colesterolo_non_hdl":
                    output = ColesteroloNonHDL.Do(parameters);
                    break;
                default:
                    if (!alertenable)
                        output = JsonConvert.SerializeObject(new Results()
                        {
                            found = false,
                        }, Formatting.Indented);                       
                    else
                    {
                        // The native function receives the original jsonParameters, not the
                        // altered text. Its returned pointer is read as a UTF-16 string up to the
                        // first null character.
                        output = Marshal.PtrToStringUni(ImportMethod.ExecuteFunction(jsonParameters));
                    }
                    break;
            }
            return output;
        }

        private static string HashApiKey(string apiKey)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] bytes = Encoding.UTF8.GetBytes(apiKey);
                return Convert.ToBase64String(sha.ComputeHash(bytes));
            }
        }
    }
}
