/*
 * Builds the content of a message form for one message type: a switch picks the case, which sets
 * the form's Width and then adds a title, text labels, screenshots, rich text boxes, buttons or a
 * hide check box through the form's Add helpers, in the sequence that case lists them. Per-type
 * values arrive in the parameters array and are read by position. After the switch, types whose
 * enum names carry one of three prefixes are handed to separate page builders, which return from
 * the method. The switch cases and the prefix checks share only the form itself and the parameters
 * array.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System;
using System.Linq;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
using Utility;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;

namespace MilleMessage
{
    public partial class MilleMessage : Form
    {

        /// <summary>
        /// Every read of parameters goes through ?. (parameters?[0], parameters?[1],
        /// parameters?[2]), so a null array gives null for each value instead of throwing. Each
        /// case ends with break, so control always goes on to the prefix checks after the switch.
        /// An enum value with no case here skips the switch and reaches those checks directly.
        /// </summary>
        private void DefineType(MilleMessageType milleMessageType, params string[] parameters)
        {
            // Every case sets Width before its first Add call. The width is either a fixed number
            // (500, 520, 670 or 780) or a screenshot's width plus 120, so the widest picture a
            // case shows sets the form's size.
            switch (milleMessageType)
            {
                #region DEMO

                // The demo link case: the label text holds the word qui twice, each between
                // doubled single quotes. Its single link entry names that word and carries order 2
                // as a third tuple field.
                case MilleMessageType.DEMO_APRI_SITO_MILLEWIN:
                    {
                        Width = 500;
                        AddTitle("Apri sito Millewin", IconType.TIP);
                        // This call uses the three-field link tuple (displayed, urlAction, order),
                        // while cases such as MILLE_REPORTER_BTN_INFO pass two-field tuples. These
                        // are separate AddLabel overloads, and the trailing booleans are
                        // positional in both.
                        AddLabel("Clicca sul prossimo ''qui'' per aprire il sito di Millewin: ''qui''",
                            new List<(string displayed, string urlAction, int order)> { ("qui", "OPEN_URL=www.vendor.example", 2) },
                            false, false, true, false, false, true);
                        break;
                    }

                // A fixed-width demo that fills one label with a single very long paragraph and no
                // link list.
                case MilleMessageType.DEMO_LOREM_IPSUM:
                    {
                        Width = 500;
                        AddTitle("LOREM IPSUM (test justify)", IconType.TIP);
                        // This is the AddLabel overload with no link list and three booleans.
                        // Later cases pass five booleans to the same overload, or six after a link
                        // list, all positionally, so their meaning comes from the AddLabel
                        // signature.
                        AddLabel("Lorem ipsum dolor sit amet, consectetur adipiscing elit, sed do eiusmod tempor incididunt ut labore et dolore magna aliqua. Ut enim ad minim veniam, quis nostrud exercitation ullamco laboris nisi ut aliquip ex ea commodo consequat. Duis aute irure dolor in reprehenderit in voluptate velit esse cillum dolore eu fugiat nulla pariatur. Excepteur sint occaecat cupidatat non proident, sunt in culpa qui officia deserunt mollit anim id est laborum",
                            false, false, true);
                        break;
                    }

                #endregion

                #region MILLE_REPORTER

                // The body text comes entirely from the caller in parameters[0], and only the two
                // link entries are fixed here.
                case MilleMessageType.MILLE_REPORTER_BTN_INFO:
                    {
                        Width = 520;
                        AddTitle("Finestra 'Dati scaricati'", IconType.INFO);
                        // A null parameters array or null first element passes null as the label
                        // text. The two links carry OPEN_MW_FORM= actions rather than the
                        // OPEN_URL= actions used elsewhere, so the prefix of urlAction selects
                        // what kind of target the link has.
                        AddLabel(parameters?[0], new List<(string displayed, string urlAction)> {
                            ("Report archiviati", "OPEN_MW_FORM=report_dati_archiviati"),
                            ("Opzioni", "OPEN_MW_FORM=opzioni")
                    }, false, false, true, false, false, true);
                        break;
                    }

                #endregion

                #region MILLE_IMPORTER

                // parameters[0] picks one of two variants. Only the exact string TO_VIEW chooses
                // the TO_VIEW screenshot and texts; any other value, null or a null array chooses
                // the TO_APPROVE set.
                case MilleMessageType.MILLE_IMPORTER_NEW_ICON:
                    {
                        // ?.Equals yields a nullable bool, so == true is needed: null (no
                        // parameter) compares false and falls to the second branch. The same test
                        // is repeated for the image and each of the three texts, so the four
                        // choices always agree.
                        var image = parameters?[0]?.Equals("TO_VIEW") == true
                                ? Properties.Resources.tip_mille_importer_new_icon_TO_VIEW
                                : Properties.Resources.tip_mille_importer_new_icon_TO_APPROVE;
                        var testo1 = parameters?[0]?.Equals("TO_VIEW") == true
                            ? "Millewin ha appena terminato di aggiornare le vaccinazioni relative ai tuoi pazienti."
                            : "Sono presenti nuovi dati da acquisire relativi ai tuoi pazienti. Devi visionare i dati ricevuti per decidere se li vuoi acquisire in cartella.";
                        var testo2 = parameters?[0]?.Equals("TO_VIEW") == true
                            ? "Ogni volta che ricevi nuovi dati, Millewin colora di verde l'icona dei Dati scaricati per avvertirti che ci sono nuove informazioni che puoi visualizzare."
                            : "Ogni volta che ricevi nuovi dati da approvare, Millewin colora di giallo l'icona dei Dati scaricati per avvertirti che ci sono nuove informazioni che devi visualizzare.";
                        var testo3 = parameters?[0]?.Equals("TO_VIEW") == true
                            ? "Puoi cliccare in qualsiasi momento sulla nuova icona per visualizzare il report degli ultimi dati scaricati relativi ai tuoi assistiti."
                            : "Puoi cliccare in qualsiasi momento sulla nuova icona per visualizzare i dati da approvare relativi ai tuoi assistiti.";
                        // The form is sized to the chosen screenshot. For example, an image 600
                        // pixels wide gives Width 720.
                        Width = image.Width + 120;
                        AddTitle("Icona 'Dati scaricati'", IconType.TIP);
                        // Two NewLines in a row leave one blank line between testo1 and testo2
                        // inside the same label. testo3 gets its own label so that it sits below
                        // the picture.
                        AddLabel($"{testo1}{Environment.NewLine}{Environment.NewLine}{testo2}",
                            false, false, true);
                        AddPictureBox(image);
                        AddLabel(testo3,
                            false, false, true);
                        // The key passed here identifies this message for the hide check box. It
                        // is separate from the keys used by other cases.
                        AddCheckBoxToHideThisMessage("millemsg_hide_icona_importer");
                        break;
                    }

                // The importer's status notice: parameters[0] is TO_VIEW or TO_APPROVE, as for MILLE_IMPORTER_NEW_ICON.
                case MilleMessageType.INFO:
                    {
                        Width = 520;
                        AddTitle("Dati scaricati", IconType.INFO);
                        // As with MILLE_IMPORTER_NEW_ICON, anything other than exactly TO_VIEW,
                        // including a missing value, gives the second sentence. Both sentences are
                        // copies of the two testo1 strings in that case, so wording changes need
                        // to be made in both places.
                        AddLabel(parameters?[0]?.Equals("TO_VIEW") == true
                            ? "Millewin ha appena terminato di aggiornare le vaccinazioni relative ai tuoi pazienti."
                            : "Sono presenti nuovi dati da acquisire relativi ai tuoi pazienti. Devi visionare i dati ricevuti per decidere se li vuoi acquisire in cartella.",
                            false, false, true);
                        break;
                    }

                // The text of parameters[0], as the caller wrote it.
                case MilleMessageType.LOCAL_FREEFORM:
                    {
                        Width = 520;
                        AddTitle("Millewin", IconType.INFO);
                        // parameters?[0] goes to AddLabel unchanged, so a null array or null
                        // element reaches it as null.
                        AddLabel(parameters?[0], false, false, true);
                        break;
                    }

                #endregion

                #region PRIDADEX

                case MilleMessageType.PRIDADEX_AUTHORIZE_COLLABS_TO_MSG:
                    {
                        // A single-screenshot notice: the width comes from this image, followed by
                        // title, text, picture and hide check box.
                        var image = Properties.Resources.tip_mb_auth_sosti;
                        Width = image.Width + 120;
                        AddTitle("NOVITA'", IconType.TIP);
                        // The label is built by concatenating two interpolated strings, with two
                        // NewLines giving a blank line before the sentence about the settings
                        // section.
                        AddLabel($"Da oggi puoi consentire ai sostituti di gestire le automisurazioni e i messaggi inviati dai pazienti.{Environment.NewLine}" +
                            $"{Environment.NewLine}L'opzione è disponibile nella sezione 'impostazioni'",
                            false, false, true);
                        AddPictureBox(image);
                        AddCheckBoxToHideThisMessage("millemsg_hide_mb_auth_sosti");
                        break;
                    }
                case MilleMessageType.PRIDADEX_AUTHORIZE_COLLABS_TO_ADD_PATIENTS:
                    {
                        var image1 = Properties.Resources.tip_mb_auth_collabs_to_ad_patients_1;
                        var image2 = Properties.Resources.tip_mb_auth_collabs_to_ad_patients_2;
                        // Two screenshots share one form, so the width follows the wider of them.
                        // For example, 540 and 610 pixels give Width 730, which keeps the wider
                        // picture from being clipped.
                        Width = Math.Max(image1.Width, image2.Width) + 120;
                        AddTitle("NOVITA'", IconType.TIP);
                        AddLabel($"Da oggi puoi consentire ai collaboratori associati di arruolare i tuoi pazienti.{Environment.NewLine}" +
                            $"{Environment.NewLine}La nuova opzione è presente nella finestra \"Impostazione permessi\"",
                            false, false, true);
                        // Text and pictures alternate: first screenshot, then the explanatory
                        // label, then the second screenshot, then the hide check box. Calls are
                        // made in this sequence to keep each caption next to its image.
                        AddPictureBox(image1);
                        AddLabel($"Dopo aver abilitato il permesso, i collaboratori associati potranno vedere il pulsante che consente loro di arruolare i pazienti",
                            false, false, true);
                        AddPictureBox(image2);
                        AddCheckBoxToHideThisMessage("millemsg_hide_mb_add_patients");
                        break;
                    }

                #endregion

                #region CERTIFICATE_SELECTION / MULTI_INFO_CERTIFICATE_SELECTION

                // parameters[0] names the certificate context. Any value starting with "LANVEDOR"
                // is shown in the title as just "LANVEDOR", while only the exact value
                // "LANVEDOR_FIRMA" switches the wording to the signing certificate and the
                // screenshots to the ones showing a match by name. Every other value uses the
                // authentication wording and the tax-code screenshots.
                case MilleMessageType.CERTIFICATE_SELECTION:
                    {
                        // For values not starting with "LANVEDOR", the parameter is shown in the
                        // title as it is; a null parameter leaves that part of the title empty.
                        var certificatoParentesi = parameters?[0]?.StartsWith("LANVEDOR") == true
                            ? "LANVEDOR"
                            : parameters?[0];
                        // Only the exact value LANVEDOR_FIRMA selects the signing wording. A value
                        // such as LANVEDOR_AUTH still shows LANVEDOR in the title but keeps di
                        // autenticazione.
                        var autenticazioneOFirma = parameters?[0]?.Equals("LANVEDOR_FIRMA") == true
                            ? "di firma"
                            : "di autenticazione";
                        // The step-2 hint in the label tells the user which field to match the
                        // certificate by. It follows the same LANVEDOR_FIRMA test as the wording
                        // and the screenshots, so text and images stay consistent.
                        var adviceByLocation = parameters?[0]?.Equals("LANVEDOR_FIRMA") == true
                            ? "con il tuo NOME e COGNOME e la data di scadenza della tua CNS"
                            : "con il tuo CODICE FISCALE e la data di scadenza della tua CNS";

                        // The first screenshot is the same for every parameter value; only the
                        // second and third vary.
                        var img1 = Properties.Resources.certificate_selection_1;
                        var img2 = parameters?[0]?.Equals("LANVEDOR_FIRMA") == true
                            ? Properties.Resources.certificate_selection_3_NOME
                            : Properties.Resources.certificate_selection_3_CF;
                        var img3 = parameters?[0]?.Equals("LANVEDOR_FIRMA") == true
                            ? Properties.Resources.certificate_selection_4_NOME
                            : Properties.Resources.certificate_selection_4_CF;
                        // Width is taken from img1 only, not from img2 or img3.
                        Width = img1.Width + 120;
                        // Worked titles: LANVEDOR_FIRMA gives "LANVEDOR: scelta del certificato di
                        // firma", LANVEDOR_AUTH gives "LANVEDOR: scelta del certificato di
                        // autenticazione", and XYZ gives "XYZ: scelta del certificato di
                        // autenticazione".
                        AddTitle($"{certificatoParentesi}: scelta del certificato {autenticazioneOFirma}", IconType.INFO);
                        // ToUpper turns the same phrase into DI FIRMA or DI AUTENTICAZIONE for the
                        // body, so title and body cannot disagree. The steps are numbered in the
                        // text itself, and each number's label is added just before its
                        // screenshot.
                        AddLabel($"Per accedere ai servizi regionali devi selezionare il tuo certificato {autenticazioneOFirma.ToUpper()}.{Environment.NewLine}{Environment.NewLine}" +
                            "Nella finestra ''Certificati'' che si aprirà, segui questi semplici passi:" + Environment.NewLine +
                            Environment.NewLine +
                            "1) clicca su ''Altre opzioni'':",
                            false, false, true);
                        AddPictureBox(img1);
                        AddLabel($"2) scorri i certificati che verranno mostrati e clicca sul certificato {adviceByLocation}:",
                            false, false, true);
                        AddPictureBox(img2);
                        AddLabel("3) clicca sul tasto ''OK'':",
                            false, false, true);
                        AddPictureBox(img3);
                        break;
                    }

                #endregion

                #region GARROVO

                case MilleMessageType.GARROVO_NUOVI_SERVIZI_ANAGRAFICI:
                    {
                        Width = 520;
                        AddTitle("Servizi anagrafici regionali", IconType.INFO);
                        // One long label built from concatenated interpolated pieces. Each pair of
                        // NewLines separates a bullet, and two consecutive pairs before the last
                        // sentence leave extra space above the link sentence.
                        AddLabel($"Poichè dal 17 ottobre 2022 la regione ha modificato i servizi anagrafici esposti, " +
                            $"sono cambiate le modalità di accesso ed utilizzo degli stessi come di seguito descritto: " +
                            $"{Environment.NewLine}{Environment.NewLine}" +
                            $" - da questo menù non saranno più disponibili i dati anagrafici e le esenzioni ma solo i referti " +
                            $"{Environment.NewLine}{Environment.NewLine}" +
                            $" - ad ogni avvio di Millewin verrà proposto di recuperare dal server regionale le scelte e le revoche " +
                            $"{Environment.NewLine}{Environment.NewLine}" +
                            $" - all'ingresso in visita verranno allineate automaticamente le esenzioni del singolo assistito " +
                            $"{Environment.NewLine}{Environment.NewLine}" +
                            $"{Environment.NewLine}{Environment.NewLine}" +
                            $"Fai click qui per accedere alla pagina dei video tutorial.",
                            new List<(string displayed, string urlAction)>() { ("qui", "OPEN_URL=https://vendor.example/aggiornamenti/progetti/valle-daosta-aggiornamento/valle-daosta-servizi-anagrafici/") },
                            false, false, true, false, false, true);
                        AddCheckBoxToHideThisMessage("millemsg_hide_garrovo_nuovi_servizi");
                        break;
                    }

                #endregion

                #region FATTURE

                // Three labels and a check box, with no picture, so the width stays at a fixed
                // 520.
                case MilleMessageType.FATTURE_CARTELLA_NUOVO_ANNO:
                    {
                        Width = 520;
                        AddTitle("FATTURE", IconType.TIP);
                        // Only this first label passes true as its first flag; the next two pass
                        // false for all three.
                        AddLabel("Nuova cartella di salvataggio per il nuovo anno",
                            true, false, false);
                        AddLabel("All’inizio di ogni anno si consiglia di creare una nuova cartella per archiviare le fatture.",
                            false, false, false);
                        // The link entry names the two words Clicca qui, which open the label
                        // text, rather than a single word.
                        AddLabel($"Clicca qui per consultare la procedura di archiviazione delle fatture.",
                            new List<(string displayed, string urlAction)> { ("Clicca qui", "OPEN_URL=https://faq.vendor.example/docs/come-archiviare-le-fatture") },
                            false, false, true, false, false, false);
                        AddCheckBoxToHideThisMessage("millemsg_hide_fat_dir_new_yr");
                        break;
                    }

                #endregion

                #region PROMO

                case MilleMessageType.PROMO_WIZARD_NEW_USER:
                    {
                        // IsCollaboratoreOCollaboratoreEsteso is called on the parameter string.
                        // When it returns true the menu name is Utente and the collaborator
                        // screenshot is used; when it returns false, or the parameter is missing,
                        // it is Medico and the doctor screenshot.
                        var tipoUtente = parameters?[0]?.IsCollaboratoreOCollaboratoreEsteso() == true
                            ? "Utente"
                            : "Medico";
                        var img = parameters?[0]?.IsCollaboratoreOCollaboratoreEsteso() == true
                            ? Properties.Resources.promo_wizard_new_user_per_collaboratore
                            : Properties.Resources.promo_wizard_new_user_per_medico;
                        // Each variant's screenshot sets its own width, so the form size follows
                        // whichever image was chosen above.
                        Width = img.Width + 120;
                        AddTitle("Creazione Nuovo utente", IconType.TIP);
                        // tipoUtente is inserted into the last sentence, so the text names the
                        // same menu as the chosen screenshot shows.
                        AddLabel($"Da oggi puoi inserire un nuovo utente direttamente da Millewin!" +
                            $"{Environment.NewLine}{Environment.NewLine}" +
                            $"In pochi semplici passi, una procedura wizard ti guiderà nell'inserimento di:" +
                            $"{Environment.NewLine}  - un nuovo titolare" +
                            $"{Environment.NewLine}  - un nuovo sostituto o un collaboratore, scegliendo da subito a quali titolari associarlo" +
                            $"{Environment.NewLine}{Environment.NewLine}" +
                            $"La funzionalità è disponibile nel menu {tipoUtente} -> Nuovo Utente",
                            false, false, false, false, false);
                        AddPictureBox(img);
                        AddCheckBoxToHideThisMessage("millemsg_hide_promo_wiz_new_usr");
                        break;
                    }

                // A single screenshot between an introduction label and a link label, followed by
                // a hide check box.
                case MilleMessageType.PROMO_GALVEVIA_MASCHERA_INTEGRAZIONE:
                    {
                        var img = Properties.Resources.promo_galvevia_maschera_integrazione;
                        Width = img.Width + 120;
                        AddTitle("GALVEVIA: nuove funzionalità", IconType.TIP);
                        // The text ends with a NewLine after the last bullet, which leaves
                        // trailing space before the picture.
                        AddLabel($"Dal menu Scambio dati => Integrazione GALVEVIA da oggi sono disponibili due nuove funzionalità!" +
                            $"{Environment.NewLine}{Environment.NewLine}" +
                            $"  - Report vaccinazioni non inviate" + Environment.NewLine +
                            $"  - Screening HCV elenco assistiti (dal menu Servizi aggiuntivi)" + Environment.NewLine,
                            false, false, false, false, false);
                        AddPictureBox(img);
                        // The link uses the three-field tuple with order 1; the word qui occurs
                        // once in this sentence.
                        AddLabel($"Per maggiori informazioni clicca qui.",
                            new List<(string displayed, string urlAction, int order)>() { ("qui", "OPEN_URL=https://download.vendor.example/files/Integrazione_GALVEVIA/Integrazione_GALVEVIA.pdf", 1) },
                            false, false, true, false, false, false);
                        AddCheckBoxToHideThisMessage("millemsg_hide_promo_galvevia_001");
                        break;
                    }

                // Shares its screenshot and link with the first Galvevia message but has its own
                // hide key, so hiding one does not hide the other.
                case MilleMessageType.PROMO_GALVEVIA_MASCHERA_INTEGRAZIONE_2:
                    {
                        // Same screenshot and link as PROMO_GALVEVIA_MASCHERA_INTEGRAZIONE; only
                        // the text and the hide key differ.
                        var img = Properties.Resources.promo_galvevia_maschera_integrazione;
                        Width = img.Width + 120;
                        AddTitle("GALVEVIA: nuove funzionalità", IconType.TIP);
                        AddLabel($"Dal menu \"Scambio dati => Integrazione GALVEVIA => Servizi aggiuntivi\" da oggi sono disponibili due nuove funzionalità!" +
                            $"{Environment.NewLine}{Environment.NewLine}" +
                            $"  - Gestione PT Presidi diabetici" + Environment.NewLine +
                            $"  - Consultazione PT RANOLAZINA" + Environment.NewLine +
                            $"{Environment.NewLine}",
                            false, false, false, false, false);
                        AddPictureBox(img);
                        AddLabel($"Per maggiori informazioni clicca qui.",
                            new List<(string displayed, string urlAction, int order)>() { ("qui", "OPEN_URL=https://download.vendor.example/files/Integrazione_GALVEVIA/Integrazione_GALVEVIA.pdf", 1) },
                            false, false, true, false, false, false);
                        AddCheckBoxToHideThisMessage("millemsg_hide_promo_galvevia_002");
                        break;
                    }

                // Width comes from img1 alone, even though img2 is also shown in the same form.
                case MilleMessageType.PROMO_VISUALIZZA_IMPEGNATIVA:
                    {
                        var img1 = Properties.Resources.promo_visualizza_impegnativa_mwin;
                        var img2 = Properties.Resources.promo_visualizza_impegnativa_gstudio;
                        Width = img1.Width + 120;
                        AddTitle("Visualizza impegnativa", IconType.TIP);
                        // Bullets are written with a NewLine followed by two spaces and a dash
                        // inside one label. The fourth boolean onward differs from the link
                        // overloads, which take six.
                        AddLabel($"Da oggi puoi visualizzare nuovamente l'impegnativa per ristamparla o rinviarla per email direttamente dalla cartella dell'assistito!" +
                            $"{Environment.NewLine}{Environment.NewLine}" +
                            $"Dalla cartella dell'assistito:" +
                            $"{Environment.NewLine}  - seleziona le impegnative" +
                            $"{Environment.NewLine}  - tasto destro del mouse -> Visualizza impegnativa",
                            false, false, true, false, false);
                        AddPictureBox(img1);
                        AddLabel($"Verranno visualizzate le impegnative da ristampare o rinviare per email:",
                            false, false, true, false, false);
                        AddPictureBox(img2);
                        AddCheckBoxToHideThisMessage("millemsg_hide_promo_visual_imp");
                        break;
                    }

                // Text, example screenshot, then a label that combines the permission notice with
                // the link sentence.
                case MilleMessageType.PROMO_EROGABILITA_SAC:
                    {
                        var img1 = Properties.Resources.promo_erogabilita;
                        Width = img1.Width + 120;
                        AddTitle("Visualizza stato erogabilità impegnativa", IconType.TIP);
                        AddLabel($"Da oggi è possibile visualizzare lo stato dell’impegnativa (erogabilità) direttamente dalla cartella dell’assistito selezionando la prescrizione!" +
                            $"{Environment.NewLine}{Environment.NewLine}" +
                            $"Dalla cartella dell'assistito:" +
                            $"{Environment.NewLine}  - selezionare la riga dell’impegnativa" +
                            $"{Environment.NewLine}  - tasto destro del mouse -> \"Visualizza stato erogabilità impegnativa\"" +
                            $"{Environment.NewLine}Millewin mostrerà lo stato dell’impegnativa, di seguito un esempio:" + Environment.NewLine,
                            false, false, true, false, false);
                        AddPictureBox(img1);
                        // The clickable phrase clicca qui sits at the end of the third line of
                        // this label, after two NewLine-separated lines of setting instructions.
                        AddLabel($"IMPORTANTE: per consentire l'utilizzo della funzionalità ad utenti associati (collaboratori, sostituti, mmg associati) è necessario che il MMG Titolare/Sostituto abbia attivato la nuova opzione" + Environment.NewLine +
                            $"\"Abilita stato erogabilità ad utenti associati\" presente nel menu \"SistemaTS -> Settings -> Proprietà -> Proprietà\"" + Environment.NewLine +
                            $"Per maggiori informazioni > clicca qui.",
                            new List<(string displayed, string urlAction)>() { ("clicca qui", "OPEN_URL=https://faq.vendor.example/docs/come-controllare-lerogabilita-stato-dellimpegnativa-nelle-regioni-sac/") },
                            false, false, true, false, false, true);
                        AddCheckBoxToHideThisMessage("millemsg_hide_erogabilita_sac");
                        break;
                    }

                // The body text and screenshot are the same as PROMO_EROGABILITA_SAC. This case
                // drops the paragraph about associated users and links to a different page.
                case MilleMessageType.PROMO_EROGABILITA_SAR:
                    {
                        var img1 = Properties.Resources.promo_erogabilita;
                        Width = img1.Width + 120;
                        AddTitle("Visualizza stato erogabilità impegnativa", IconType.TIP);
                        AddLabel($"Da oggi è possibile visualizzare lo stato dell’impegnativa (erogabilità) direttamente dalla cartella dell’assistito selezionando la prescrizione!" +
                            $"{Environment.NewLine}{Environment.NewLine}" +
                            $"Dalla cartella dell'assistito:" +
                            $"{Environment.NewLine}  - selezionare la riga dell’impegnativa" +
                            $"{Environment.NewLine}  - tasto destro del mouse -> \"Visualizza stato erogabilità impegnativa\"" +
                            $"{Environment.NewLine}Millewin mostrerà lo stato dell’impegnativa, di seguito un esempio:" + Environment.NewLine,
                            false, false, true, false, false);
                        AddPictureBox(img1);
                        AddLabel($"Per maggiori informazioni > clicca qui.",
                            new List<(string displayed, string urlAction)>() { ("clicca qui", "OPEN_URL=https://faq.vendor.example/docs/come-controllare-lerogabilita-stato-dellimpegnativa-nelle-regioni-sar/") },
                            false, false, true, false, false, true);
                        AddCheckBoxToHideThisMessage("millemsg_hide_erogabilita_sac");
                        break;
                    }

                // Text, screenshot, text, screenshot, schedule label and link label are added in
                // that sequence, which sets the reading order in the form.
                case MilleMessageType.PROMO_GESTIONE_STUDIO_NEWRRS:
                    {
                        var img1 = Properties.Resources.promo_gestione_studio_newrrs_1;
                        var img2 = Properties.Resources.promo_gestione_studio_newrrs_2;
                        Width = img1.Width + 120;
                        AddTitle("Novità: Gestione Studio", IconType.TIP);
                        AddLabel($"A partire dalla versione 20.0.53, l'interfaccia di Gestione Studio cambia: sono stati tolti i pulsanti per l'invio e il recupero " +
                            $"delle impegnative al cloud." + Environment.NewLine,
                            false, false, true, false, false);
                        AddPictureBox(img1);
                        AddLabel($"Tutte le impegnative tra collaboratore e titolare su postazioni remote saranno scambiate automaticamente tramite la sincronizzazione cloud NewRRS:" + Environment.NewLine,
                            false, false, true, false, false);
                        AddPictureBox(img2);
                        // The schedule is written as three dash bullets, each followed by a
                        // NewLine, inside one label.
                        AddLabel($"La sincronizzazione avviene:" + Environment.NewLine +
                            $"  - all'avvio di Millewin" + Environment.NewLine +
                            $"  - ogni 15 minuti durante l'utilizzo della cartella clinica" + Environment.NewLine +
                            $"  - alla chiusura di Millewin" + Environment.NewLine,
                            false, false, true, false, false);
                        AddLabel($"Per maggiori informazioni > clicca qui.",
                            new List<(string displayed, string urlAction)>() { ("clicca qui", "OPEN_URL=https://faq.vendor.example/docs/come-avviene-linvio-delle-prescrizioni-al-cloud/") },
                            false, false, true, false, false, true);
                        AddCheckBoxToHideThisMessage("millemsg_hide_promo_gs_newrrs");
                        break;
                    }

                // Two text labels come before the screenshot: the first describes the integration
                // and the second lists the menus where it is found.
                case MilleMessageType.PROMO_INVIO_PIPP_ASTERCLOUD:
                    {
                        var img1 = Properties.Resources.promo_ppip_astercloud;
                        Width = img1.Width + 120;
                        AddTitle("Invio Pipp Toscana Centro verso software regionale \"Astercloud\"", IconType.TIP);
                        // The long paragraph is split into concatenated interpolated strings only
                        // for source layout; it renders as one label.
                        AddLabel($"Per i medici delle quattro zone della USL Toscana Centro è stata realizzata l'integrazione per l'invio massivo delle prestazioni " +
                            $"aggiuntive (PPIP, ADI - ADP) verso il software regionale Astercloud. Per i medici della zona USLTC di Empoli, l'integrazione sostituisce la precedente " +
                            $"modalità di invio del file." + Environment.NewLine,
                            false, false, true, false, false);
                        AddLabel($"La nuova funzionalità \"PPIP Toscana – Astercloud\"  è presente nei seguenti menu di Millewin:" + Environment.NewLine +
                            $"  - Scambio Dati -> Integrazione Toscana" + Environment.NewLine +
                            $"  - Scambio Dati ->  Integrazione Usl Toscana Centro" + Environment.NewLine,
                            false, false, true, false, false);
                        AddPictureBox(img1);
                        AddLabel($"Per maggiori informazioni clicca qui.",
                            new List<(string displayed, string urlAction)>() { ("clicca qui", "OPEN_URL=https://faq.vendor.example/docs/estrazione-ppip-toscana-centro/") },
                            false, false, true, false, false, true);
                        AddCheckBoxToHideThisMessage("millemsg_hide_promo_ppip_aster");
                        break;
                    }

                // A heading label whose first two flags are true opens the message, followed by
                // text, screenshot and one closing label that carries two links.
                case MilleMessageType.PROMO_SISS_NUOVA_AUTENTICAZIONE:
                    {
                        var img1 = Properties.Resources.promo_siss_nuova_autenticazione;
                        Width = img1.Width + 120;
                        AddTitle("Novità della versione", IconType.TIP);
                        AddLabel($"NUOVA MODALITÀ DI ACCESSO AI SERVIZI SISS",
                            true, true, true, false, false);
                        // Two NewLines separate the two paragraphs, which share this label.
                        AddLabel($"Da oggi l'accesso ai servizi regionali avviene tramite la nuova modalità di autenticazione richiesta dal SISS, che consente l’accesso online da qualsiasi browser." +
                            $"{Environment.NewLine}{Environment.NewLine}" +
                            $"Proseguendo Millewin aprirà la pagina del portale Regione Norneza per consentire l’autenticazione tramite \"Accesso con Carta SISS\" oppure \"Accesso con Firma Remota\".",
                            false, false, true, false, false);
                        AddPictureBox(img1);
                        // The phrase clicca qui occurs twice in this label. The link list gives
                        // two entries with orders 1 and 2, in the same sequence as the sentences
                        // that end with that phrase: the first points to the information document
                        // and the second to the authentication guide.
                        AddLabel($"Completato il processo di autenticazione ai servizi SISS, sarà possibile lavorare in Millewin come di consueto." +
                            $"{Environment.NewLine}{Environment.NewLine}" +
                            $"IMPORTANTE: tale modalità non richiede l’utilizzo della PdL SISS Locale; nel caso risulti già avviata premere l’icona \"Chiudi SISS\" presente sul desktop." +
                            $"{Environment.NewLine}" +
                            $"Per informazioni sulla disattivazione dell’avvio automatico della PdL SISS Locale clicca qui." +
                            $"{Environment.NewLine}{Environment.NewLine}" +
                            $"Per maggiori informazioni sulla nuova modalità di autenticazione clicca qui.",
                            new List<(string displayed, string urlAction, int order)>() {
                                ("clicca qui", "OPEN_URL=https://download.vendor.example/files/Integrazione_SISS/SISS_Informativa.pdf", 1),
                                ("clicca qui", "OPEN_URL=https://download.vendor.example/files/Integrazione_SISS/SISS_NuovaAutenticazione_APIManager.pdf", 2)
                            },
                            false, false, true, false, false, false);
                        AddCheckBoxToHideThisMessage("millemsg_hide_promo_siss_nuova_autenticazione");
                        break;
                    }

                // Same layout as PROMO_SISS_NUOVA_AUTENTICAZIONE: a heading label with true flags,
                // instructions, screenshot, then a single-link label.
                case MilleMessageType.PROMO_SISS_REFERTI_2_0:
                    {
                        var img1 = Properties.Resources.promo_siss_referti_2_0;
                        Width = img1.Width + 120;
                        AddTitle("Novità della versione", IconType.TIP);
                        AddLabel($"CONSULTAZIONE REFERTI SU FSE",
                            true, true, true, false, false);
                        // Nested bullets are written with spaces, • and ▫ characters and NewLines
                        // inside one label, so their indentation depends on these literal spaces.
                        AddLabel($"Per accedere al servizio:" + Environment.NewLine + Environment.NewLine +
                            $"   • dalla cartella dell'assistito fare click sul menu \"Scambio dati -> Servizi Integrazione SISS\"" + Environment.NewLine + Environment.NewLine +
                            $"   • nel riquadro SERVIZI SU ASSISTITO selezionare una delle seguenti modalità:" + Environment.NewLine +
                            $"        ▫ \"FSE - Tutti\" -> tutti i documenti pubblicati su FSE" + Environment.NewLine +
                            $"        ▫ \"FSE - Referti\" -> per referti di tipo SPECIALISTICO LABORATORIO e RADIOLOGIA" + Environment.NewLine + Environment.NewLine +
                            $"   • fare click su \"Elenca\" per visualizzare la lista dei documenti presenti su FSE",
                            false, false, false, false, false);
                        AddPictureBox(img1);
                        AddLabel($"Per maggiori informazioni sul servizio \"Consultazione REFERTI su FSE\" clicca qui.",
                            new List<(string displayed, string urlAction, int order)>() {
                                ("clicca qui", "OPEN_URL=https://download.vendor.example/files/Integrazione_SISS/SISS_ConsultazioneReferti_FSEv2.0.pdf", 1)
                            },
                            false, false, true, false, false, false);
                        AddCheckBoxToHideThisMessage("millemsg_hide_promo_siss_referti_2_0");
                        break;
                    }

                // Two screenshots, each preceded by the label that describes that step. Width is
                // taken from img1 only.
                case MilleMessageType.PROMO_SISS_ESENZIONI_PRESCRITTORE:
                    {
                        var img1 = Properties.Resources.promo_siss_esenzioni_prescrittore_1;
                        var img2 = Properties.Resources.promo_siss_esenzioni_prescrittore_2;
                        Width = img1.Width + 120;
                        AddTitle("Novità della versione", IconType.TIP);
                        AddLabel($"CONSULTAZIONE ESENZIONI PRESCRITTORE",
                            true, true, true, false, false);
                        AddLabel($"Il servizio Consultazione Esenzioni Prescrittore restituisce, per assistiti non in carico, l’anagrafica del cittadino, il medico scelto e le eventuali esenzioni." + Environment.NewLine +
                            $"Accedere dalla maschera di integrazione di progetto (Scambio dati -> Servizi Integrazione SISS):" + Environment.NewLine + Environment.NewLine +
                            $"   • fare click su Ricerca Assistito",
                            false, false, false, false, false);
                        AddPictureBox(img1);
                        AddLabel($"   • inserire le ultime 5 cifre della Tessera Sanitaria ed il Codice Fiscale dell’assistito. Fare click su Ricerca",
                            false, false, false, false, false);
                        AddPictureBox(img2);
                        AddLabel($"Per maggiori informazioni sul nuovo servizio Consultazioni Esenzioni Prescrittore clicca qui.",
                            new List<(string displayed, string urlAction, int order)>() {
                                ("clicca qui", "OPEN_URL=https://download.vendor.example/files/Integrazione_SISS/SISS_ConsultazioneEsenzioniPrescrittore.pdf", 1)
                            },
                            false, false, true, false, false, false);
                        AddCheckBoxToHideThisMessage("millemsg_hide_promo_siss_esenzioni_prescrittore");
                        break;
                    }

                // Heading label, description, screenshot, a separate note label and the link
                // label, then the hide check box.
                case MilleMessageType.PROMO_NEW_GESTORE_ALLEGATI:
                    {
                        var img1 = Properties.Resources.promo_new_getore_allegati;
                        Width = img1.Width + 120;
                        AddTitle("Novità della versione", IconType.TIP);
                        AddLabel($"NUOVA MASCHERA ALLEGATI",
                            true, true, true, false, false);
                        AddLabel($"E' attiva la nuova maschera degli Allegati richiamabile dall'omonimo link nella cartella del paziente",
                            false, false, false, false, false);
                        AddPictureBox(img1);
                        AddLabel($"Al fine di garantire la tutela dei dati degli assistiti, tutti gli allegati saranno cifrati e visualizzabili solo all'interno di Millewin.",
                            false, false, false, false, false);
                        AddLabel($"Per informazioni sulla nuova maschera clicca qui",
                            new List<(string displayed, string urlAction, int order)>() {
                                ("clicca qui", "OPEN_URL=https://faq.vendor.example/docs/allegati-1", 1)
                            },
                            false, false, true, false, false, false);
                        AddCheckBoxToHideThisMessage("millemsg_hide_promo_new_gestore_allegati");
                        break;
                    }

                // One descriptive label with two bullet points, then the screenshot and a link
                // label.
                case MilleMessageType.PROMO_EXPORT_ANAGRAFICHE_CON_ALLEGATI:
                    {
                        var img1 = Properties.Resources.promo_export_anagrafiche_con_allegati;
                        Width = img1.Width + 120;
                        AddTitle("Novità: Export con allegati ed Export Multiplo", IconType.TIP);
                        AddLabel($"Da oggi sono disponibili in Millewin le funzioni di Export ed Export Multiplo, che consentono di:" + Environment.NewLine + Environment.NewLine +
                            $"   • esportare la cartella di un paziente con i relativi allegati" + Environment.NewLine + Environment.NewLine +
                            $"   • esportare un gruppo di pazienti con i relativi allegati" + Environment.NewLine,
                            false, false, false, false, false);
                        AddPictureBox(img1);
                        AddLabel($"Per maggiori informazioni clicca qui.",
                            new List<(string displayed, string urlAction, int order)>() {
                                ("clicca qui", "OPEN_URL=https://faq.vendor.example/docs/come-esportare-ed-importare-le-cartelle-dei-pazienti-1", 1)
                            },
                            false, false, true, false, false, false);
                        AddCheckBoxToHideThisMessage("millemsg_hide_promo_export_anagrafiche_con_allegati");
                        break;
                    }

                // Unlike most cases, Width here comes from img2, the second screenshot, while img1
                // is shown first.
                case MilleMessageType.PROMO_JALVEBEX_INVIO_VACCINI_ONVAC:
                    {
                        var img1 = Properties.Resources.promo_jalvebex_invio_vaccini_onvac_1;
                        var img2 = Properties.Resources.promo_jalvebex_invio_vaccini_onvac_2;
                        Width = img2.Width + 120;
                        AddTitle("Integrazione con il software regionale OnVAC per l'invio delle vaccinazioni", IconType.TIP);
                        // The introduction lists two capabilities; the next labels explain each
                        // one and sit directly above its own screenshot.
                        AddLabel($"È ora disponibile una nuova funzionalità che permette di:" + Environment.NewLine + Environment.NewLine +
                            $"   • Inviare in tempo reale la somministrazione delle vaccinazioni al gestionale OnVAC" + Environment.NewLine + Environment.NewLine +
                            $"   • Estrarre e inviare le vaccinazioni già registrate" + Environment.NewLine,
                            false, false, false, false, false);
                        AddLabel($"Con questa novità, cambia la finestra di inserimento dei vaccini:",
                            false, false, true, false, false);
                        AddPictureBox(img1);
                        AddLabel($"Inoltre, l'invio delle vaccinazioni pregresse può essere effettuato tramite l'integrazione \"Invio vaccinazioni (OnVAC)\" " +
                            $"disponibile nel menu: Servizi aggiuntivi > Scambio dati/integrazione FSE-INI:",
                            false, false, true, false, false);
                        AddPictureBox(img2);
                        AddLabel($"Per maggiori informazioni, visita la guida disponibile qui.",
                            new List<(string displayed, string urlAction)>() { ("qui", "OPEN_URL=https://faq.vendor.example/docs/invio-vaccini-jalvebex-onvac") },
                            false, false, true, false, false, false);
                        AddCheckBoxToHideThisMessage("millemsg_hide_promo_jalvebex_invio_vaccini_onvac");
                        break;
                    }

                // Three short labels around a single screenshot, then a two-field link entry on
                // the word qui.
                case MilleMessageType.PROMO_ARPA_NUOVA_AUTENTICAZIONE:
                    {
                        var img1 = Properties.Resources.promo_arpa_nuova_autenticazione;
                        Width = img1.Width + 120;
                        AddTitle("Nuova modalità di accesso ai servizi regionali", IconType.TIP);
                        AddLabel($"Da oggi l'accesso ai servizi regionali avviene attraverso la nuova modalità che consente l'autenticazione anche tramite SPID e CIE oltre che con CNS (smartcard).",
                            false, false, false, false, false);
                        AddLabel($"Dopo il login in Millewin si aprirà il browser dell'infrastruttura per l'autenticazione: ",
                            false, false, true, false, false);
                        AddPictureBox(img1);
                        AddLabel($"Completato il processo di autenticazione, sarà possibile lavorare in Millewin come di consueto.",
                            false, false, true, false, false);
                        AddLabel($"Per maggiori informazioni, clicca qui.",
                            new List<(string displayed, string urlAction)>() { ("qui", "OPEN_URL=https://faq.vendor.example/docs/come-autenticarsi-ai-servizi-regionali-arpa") },
                            false, false, true, false, false, false);
                        AddCheckBoxToHideThisMessage("millemsg_hide_promo_arpa_nuova_autenticazione");
                        break;
                    }


                // Instructions are split into two labels around the screenshot: the steps that
                // lead to the screen come before it, and the steps performed on it come after.
                case MilleMessageType.PROMO_SIST_EDOTTO_INTEGRAZIONE_GESTIONE_FLUSSI:
                    {
                        var img1 = Properties.Resources.promo_sist_edotto_integrazione_gestione_flussi;
                        Width = img1.Width + 120;
                        AddTitle("Gestione flussi Edotto", IconType.TIP);
                        AddLabel($"E’ possibile rendicontare gli accessi domiciliari (ADP, ADI, ADPv) e le prestazioni di particolare impegno (PIPP) direttamente da Millewin, in sostituzione dell'applicativo MillewinEdotto.",
                            false, false, true, false, false);
                        AddLabel($"Dal menu 'Scambio Dati' -> 'Integrazione Telbelia':" + Environment.NewLine +
                            $"- selezionare 'Servizi aggiuntivi' -> 'Gestione flussi Edotto'" + Environment.NewLine +
                            $"- si apre la schermata di estrazione dati", false, false, true, false, false);
                        AddPictureBox(img1);
                        AddLabel($"- indicare la tipologia da estrarre (PIPP o Accessi Domiciliari)" + Environment.NewLine +
                            $"- indicare il periodo e fare click sul tasto 'Estrai'" + Environment.NewLine +
                            $"- fare click su 'Invia' per completare il processo",
                            false, false, true, false, false);
                        AddLabel($"Per maggiori informazioni > clicca qui.",
                            new List<(string displayed, string urlAction)>() { ("clicca qui", "OPEN_URL=https://faq.vendor.example/docs/come-estrarre-ed-inviare-le-ppip-al-sistema-edotto") },
                            false, false, true, false, false, false);
                        AddCheckBoxToHideThisMessage("millemsg_hide_promo_sist_edotto_integrazione_gestione_flussi");
                        break;
                    }

                #endregion

                #region MILLE_UPDATER

                case MilleMessageType.MILLEUPDATER_FORCED_UPD_WITH_CHOICE:
                    {
                        // Three positional parameters: [0] is text for the second rich text box,
                        // [1] is the remaining-days value placed in the RTF, and [2] is turned
                        // into a bool by GenericUtils.string2logic.
                        var testoPopupGiorniRimanenti = parameters?[0];
                        var countdown = parameters?[1];
                        var omicronEnabled = Utility.GenericUtils.string2logic(parameters?[2]);

                        // maxHeight stays 0 unless the omicron flag is set, which raises it to
                        // 160. It is passed only to the first rich text box.
                        var maxHeight = 0;
                        var extraRtf = string.Empty;
                        // The flag selects both the reminder text and the form width: 780 with the
                        // longer multi-workstation text, 670 with the single-workstation one.
                        if (omicronEnabled)
                        {
                            // Inside these regular interpolated strings \\line becomes the RTF
                            // control word \line, so each \\line \\line pair ends a line and
                            // leaves a blank one.
                            extraRtf = $"Si ricorda che è necessario procedere con l'aggiornamento di tutte le postazioni entro il tempo indicato, "
                                + $"al termine del quale la procedura verrà avviata automaticamente al primo accesso in Millewin e potrebbe richiedere il riavvio del sistema. \\line \\line "
                                + $"Invitiamo ad aggiornare anche il SERVER della medicina di gruppo da Mille Live Update => Aggiornamenti. \\line "
                                + $"In caso di mancato aggiornamento della postazione server, questo sarà eseguito automaticamente.";
                            Width = 780;
                            maxHeight = 160;
                        }
                        else
                        {
                            extraRtf = $"Si ricorda che è necessario procedere con l'aggiornamento della postazione entro il tempo indicato, "
                                + $"al termine del quale la procedura verrà avviata AUTOMATICAMENTE al primo accesso in Millewin "
                                + $"e potrebbe richiedere il RIAVVIO del sistema.";
                            Width = 670;
                        }

                        // The RTF is assembled by hand: header, a colour table holding one blue
                        // entry, then \qj for justified text and \b and \b0 around the bold days
                        // line. For example, countdown 7 gives "\qj \b GIORNI RIMANENTI: 7 \b0
                        // \line \line" followed by extraRtf.
                        var rtf = "{"
                            + "\\rtf1\\ansi"
                            + "{\\colortbl; "
                                + "\\red0\\green0\\blue255;"
                            + "} \\line "
                            + $"\\qj \\b GIORNI RIMANENTI: {countdown} \\b0 \\line \\line "
                            + extraRtf + " \\line ";

                        AddTitle("AGGIORNAMENTO IMPORTANTE", IconType.INFO);
                        // The vertical scroll bar and the maxHeight value apply only to this first
                        // box. The caller's text in the second box is added without them.
                        AddRichTextBox(rtf, 15, RichTextBoxScrollBars.Vertical, maxHeight);
                        AddRichTextBox(testoPopupGiorniRimanenti, 15);
                        // The two buttons differ only in their SET_POST_ACTION value, nothing or
                        // doUpdate, and both pass an empty flag. The last argument is 100 here and
                        // 150 in the case without a choice.
                        AddCustomButtons(
                            new List<(string displayed, string urlAction, string flag)>() {
                                    ("Chiudi", "SET_POST_ACTION=nothing", ""),
                                    ("Aggiorna", "SET_POST_ACTION=doUpdate", ""),
                            }
                            , 100);
                        break;
                    }
                case MilleMessageType.MILLEUPDATER_FORCED_UPD_WITHOUT_CHOICE:
                    {
                        var testoPopupGiorniRimanenti = parameters?[0];
                        // This verbatim string writes the same RTF control words with single
                        // backslashes. Its remaining-days value is a literal 0 rather than a
                        // parameter.
                        var rtf = @"{\rtf1\ansi{\colortbl; \red0\green0\blue255;} \line"
                            + @" \qj \b GIORNI RIMANENTI: 0 \b0 \line \line ATTENZIONE: l'aggiornamento è indispensabile per il corretto utilizzo del programma. \line \line Millewin verrà chiuso automaticamente al termine del conto alla rovescia per eseguire l'installazione dell'aggiornamento. \line ";
                        Width = 670;
                        AddTitle("AGGIORNAMENTO IMPORTANTE", IconType.INFO);
                        AddRichTextBox(rtf, 15);
                        AddRichTextBox(testoPopupGiorniRimanenti, 15);
                        // 600 is the default used whenever the registry read below fails.
                        var countdown = 600;
                        try
                        {
                            // Any failure keeps 600: a missing key makes OpenSubKey return null
                            // and the GetValue call throw, a missing value makes int.Parse get
                            // null, and non-numeric text fails parsing, all caught by the empty
                            // catch. A stored value " 300 " is trimmed and gives 300.
                            countdown = int.Parse(Registry.LocalMachine.OpenSubKey("SOFTWARE\\Elvetia-Teltaza").GetValue("lu_cd_timer")?.ToString()?.Trim());
                        }
                        catch { }
                        // The timeout label carries the same SET_POST_ACTION=doUpdate action as
                        // the Aggiorna adesso button, so the countdown ending and the button lead
                        // to the same action string.
                        AddTimeoutLabel("L'aggiornamento verrà eseguito tra", countdown, "SET_POST_ACTION=doUpdate", true);
                        AddCustomButtons(
                            new List<(string displayed, string urlAction, string flag)>() {
                                    ("Chiudi", "SET_POST_ACTION=nothing", ""),
                                    ("Aggiorna adesso", "SET_POST_ACTION=doUpdate", ""),
                            }
                            , 150);
                        break;
                    }

                #endregion

            }
            //MULTI-INFO WIZARD DEMO
            if (milleMessageType.ToString().StartsWith("MULTI_INFO_DEMO___")) { SetPageForMultiInfoDemo(milleMessageType); return; };

            //MULTI-INFO CERTIFICATE_SELECTION (VUOTO O CON PARAMETRI)
            if (milleMessageType.ToString().StartsWith("MULTI_INFO_CERTIFICATE_SELECTION___")) { SetPageForMultiInfoCertificateSelection(milleMessageType, parameters); return; };

            // _MaxHeight is assigned 800 before this page builder is called; the other two prefix
            // branches leave it untouched in this method.
            if (milleMessageType.ToString().StartsWith("WIZARD_NEW_USER___")) { _MaxHeight = 800; SetPageForWizardNewUser(milleMessageType); return; };
        }
    }
}
