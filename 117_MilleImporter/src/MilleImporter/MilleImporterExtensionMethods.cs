using Eu.Teltaza.MilleCommons.Beans;
using MilleBridge.Adapter;
using MilleImporter.Properties;
using MilleBridge;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Utility;
using static MilleImporter.MilleImporter;

namespace MilleImporter
{
    public static class MilleImporterExtensionMethods
    {
        #region Importer utility

        /// <summary>
        /// Verifica se l'importer è acceso per il tipo risorsa passato come parametro.
        /// </summary>
        /// <param name="resourceType">Tipo risorsa</param>
        public static bool IsImportActive(this ResourceType resourceType, string regionCode)
        {
            // Ottengo lo stato della chiave dal db medico.
            string status = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", $"MILLE_IMPORTER_attiva_{resourceType}", regionCode);
            // Only the exact lowercase value "yes" turns the import on; a missing key or any other
            // text leaves it off.
            return status?.Equals("yes") ?? false;
        }

        public static bool IsToMergeDuplicateResource(this ResourceType resourceType, string regionCode)
        {
            // Merging defaults to on when the key is missing, the opposite default of
            // IsImportActive; any value other than "yes" turns it off.
            return DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(
                "mw_gate",
                $"MILLE_IMPORTER_accorpa_{(resourceType.Equals(ResourceType.VACCINAZIONE) ? "vaccinazioni_duplicate" : "referti_duplicati")}",
                regionCode
            )?.Equals("yes") ?? true;
        }

        #endregion Importer utility

        #region Conversion extensions

        internal static Beans.Vaccino GetVaccino(this Vaccination vaccination, List<Beans.IUser> medicoEAssocianti)
        {
            // Unparsable or empty dates become null instead of failing the conversion; parsing
            // follows the current culture.
            DateTime? dataEsecuzione = DateTime.TryParse(vaccination.Data_esecuzione, out DateTime dataEsec) ? dataEsec : default(DateTime?);
            DateTime? dataScadenzaLotto = DateTime.TryParse(vaccination.Data_scadenza_lotto, out DateTime dataScad) ? dataScad : default(DateTime?);

            var vaccino = new Beans.Vaccino
            {
                Id = !string.IsNullOrWhiteSpace(vaccination.Attribute_id_vaccino_mw) ? vaccination.Attribute_id_vaccino_mw : MilleBridgeUtility.getUid6(),
                IdEsterno = vaccination.Id_esterno_vaccino,
                IdPazienteMw = new Beans.IdMwPatient(vaccination.Attribute_id_paziente_mw),
                IdMedico = new Beans.IdMwUser("0000009"),
                CodiceVaccino = vaccination.Codice_mw_vaccino,
                CodiceEsterno = vaccination.Codice_esterno_vaccino,
                Nome = vaccination.Nome_vaccino,
                Descrizione = vaccination.Nome_farmaco,
                NomeFarmaco = vaccination.Nome_farmaco,
                CodiceCodifa = vaccination.Codice_minsan,
                Dose = string.Empty,
                NumeroRichiamo = vaccination.Numero_richiamo,
                Note = vaccination.Breve_nota_vaccino,
                DataEsecuzione = dataEsecuzione,
                LottoScadenza = dataScadenzaLotto,
                LottoNumero = vaccination.Lotto,
                CodiceCatRischio = vaccination.Codice_mw_categoria_rischio_vaccino,
                DescrizioneCatRischio = vaccination.Nome_categoria_rischio_vaccino,
                FornitoDaAsl = "yes".Equals(vaccination.Vaccino_fornito_da_asl),
                SitoInoculo = vaccination.Sito_inoculo,
                ViaDiSomministrazione = vaccination.Via_somministrazione,
                PregressoCovid = vaccination.Pregresso_covid,
                TamponeCovid = vaccination.Data_tampone_covid,
                RecapitoEmail = vaccination.Recapito_email,
                RecapitoCellulare = vaccination.Recapito_cellulare,
                ImportTimestamp = vaccination.Import_timestamp.ToString("yyyy-MM-dd HH:mm:ss.fffffff"),
            };

            #region IdMw medico responsabile

            try
            {
                if (!string.IsNullOrWhiteSpace(vaccination.Codice_fiscale_prescrittore_vaccino))
                {
                    using (UserAdapter ua = new UserAdapter(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())))
                    {
                        // The lookup result is dereferenced directly, so a tax code with no
                        // matching user throws out of the conversion.
                        vaccino.IdMedicoResponsabile = ua.GetUserFromCF(vaccination.Codice_fiscale_prescrittore_vaccino).IdMw;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            #endregion IdMw medico responsabile

            #region Luogo vaccinazione

            try
            {
                // Attivazione luogo vaccinazione.
                if (!vaccino.Luogo.HasValue && !string.IsNullOrWhiteSpace(vaccination.Codice_fiscale_prescrittore_vaccino))
                {
                    // Per indicare che un vaccino è stato eseguito dal medico Prescrittore la struttura sanitaria 
                    // (campo Nome of Pricipal Facility for Encounter (098) contenuto in PV1-3 del messaggio) 
                    // deve essere valorizzata con la struttura di appartenenza del medico Prescrittore 
                    // (indicata dal campo Codice Presidio del medico Prescrittore - TA 002).
                    bool vaccinoDaMWReporter = !string.IsNullOrWhiteSpace(vaccination.Attribute_id_vaccino_mw);
                    // The prescriber is matched by tax code against the doctor and associates
                    // passed in; medicoEAssocianti must not be null when a prescriber code is
                    // present.
                    bool prescrttoreEraMedicoOppureSuoAssociato = medicoEAssocianti.Select(m => m.CodiceFiscale).Contains(vaccination.Codice_fiscale_prescrittore_vaccino);

                    // The place is set only for vaccinations not bound to a local id whose
                    // prescriber is the doctor or an associate.
                    if (!vaccinoDaMWReporter && prescrttoreEraMedicoOppureSuoAssociato)
                    {
                        vaccino.Luogo = Beans.LuogoEsecuzioneVaccino.Luogo_generico;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            #endregion Luogo vaccinazione

            return vaccino;
        }

        internal static Beans.Accertamento GetAccertamento(this Diagnostic diagnostic,
            Beans.Accertamento accertamento)
        {
            DateTime? dataEsecuzione = DateTime.TryParse(diagnostic.Data_esecuzione, out DateTime dataEsec) ? dataEsec : default(DateTime?);
            DateTime? dataRichiesta = DateTime.TryParse(diagnostic.Data_richiesta, out DateTime dataRich) ? dataRich : default(DateTime?);

            #region Per il figlio di tipo 7167 il report id, l'id e l'id padre sono tutti uguali a quello del padre

            bool isNuovoAccertamento = accertamento == null;
            accertamento = accertamento ?? new Beans.Accertamento();
            // Existing values on a passed accertamento win over the incoming diagnostic, so
            // re-importing into an existing record keeps its id, name, code and parent; only a new
            // record takes the id from the diagnostic or a fresh uid.
            accertamento.Id = !string.IsNullOrWhiteSpace(accertamento.Id) ? accertamento.Id : !string.IsNullOrWhiteSpace(diagnostic.Attribute_id_referto_mw) ? diagnostic.Attribute_id_referto_mw : MilleBridgeUtility.getUid6();
            accertamento.Nome = !string.IsNullOrWhiteSpace(accertamento.Nome) ? accertamento.Nome : diagnostic.Io_nome_mittente_accertamento;
            accertamento.CodiceAccertamento = !string.IsNullOrWhiteSpace(accertamento.CodiceAccertamento) ? accertamento.CodiceAccertamento : diagnostic.Codice_mw_prescrizione;


            // PRESCRIZIONE_PADRE is dereferenced whenever the record has no parent id, so it must
            // be non-null in that case.
            accertamento.IdAccertamentoPadre = !string.IsNullOrWhiteSpace(accertamento.IdAccertamentoPadre)
                ? accertamento.IdAccertamentoPadre
                : diagnostic.PRESCRIZIONE_PADRE.Attribute_id_referto_mw;

            #endregion

            #region Arricchimento dati

            accertamento.IdPazienteMw = accertamento.IdPazienteMw ?? new Beans.IdMwPatient(diagnostic.Attribute_id_paziente_mw);
            accertamento.IdMedico = accertamento.IdMedico ?? new Beans.IdMwUser(diagnostic.Userid);
            accertamento.DataEsecuzione = dataEsecuzione;
            accertamento.DataRichiesta = dataRichiesta;
            accertamento.ImportTimestamp = diagnostic.Import_timestamp.ToString("yyyy-MM-dd HH:mm:ss.fffffff");
            accertamento.CodiceAggiuntivo = diagnostic.Attribute_id_aggiuntivo_impegnativa;
            accertamento.CodiceEsterno = diagnostic.Rowid_esterno;
            accertamento.CodiceAccertamentoNomenclatore = diagnostic.Codice_nomenclatore_tariffario;

            // An attachment with no short value shows the placeholder "<allegato>" so the record
            // still has a visible value.
            accertamento.ValoreBreve = (diagnostic.ALLEGATO_1 != null && string.IsNullOrEmpty(diagnostic.Risultato_valore_breve))
                                    ? "<allegato>"
                                    : diagnostic.Risultato_valore_breve;

            accertamento.ValoreNormale = diagnostic.Risultato_valori_normali;
            accertamento.CodiceMwRisultatoFuoriNorma = diagnostic.Risultato_fuori_norma;
            accertamento.Risultato = diagnostic.Risultato_referto;
            accertamento.AcUm = diagnostic.Risultato_unita_di_misura;
            // Only newly created records are flagged as printed; merged records get false on every
            // pass.
            accertamento.Stampato = isNuovoAccertamento;

            #endregion Arricchimento dati

            return accertamento;
        }

        internal static List<Beans.Allegato> GetAllegati(this Diagnostic diagnostic)
        {
            var allegati = new List<Beans.Allegato>();
            try
            {
                #region Gestione allegati del referto

                // ALLEGATO_1 and ALLEGATO_2 are dereferenced directly; a null one throws, is
                // logged by the catch below, and the list built so far is returned.
                if (!string.IsNullOrWhiteSpace(diagnostic.ALLEGATO_1.Attribute_nome_file))
                {
                    // Attachment names are resolved relative to the folder of the imported file.
                    var pathAllegato = CombineInFolder(System.IO.Path.GetDirectoryName(diagnostic.File_fullname), diagnostic.ALLEGATO_1.Attribute_nome_file);
                    if (pathAllegato != null)
                    {
                        allegati.Add(new Beans.Allegato
                        {
                            FullPathName = pathAllegato,
                            IdPazienteMw = new Beans.IdMwPatient(diagnostic.Attribute_id_paziente_mw),
                            IdMedico = new Beans.IdMwUser(diagnostic.Userid),
                            Tipo = Beans.TipoAllegato.EXTERNAL_DOCUMENT,
                            Riferimento = "cart_accert",
                            Id = diagnostic.Attribute_id_referto_mw,
                            Annotazione = diagnostic.ALLEGATO_1.Attribute_breve_nota_allegato,
                            Pagina = 0
                        });
                    }
                }

                if (!string.IsNullOrWhiteSpace(diagnostic.ALLEGATO_2.Attribute_nome_file))
                {
                    var pathAllegato = CombineInFolder(System.IO.Path.GetDirectoryName(diagnostic.File_fullname), diagnostic.ALLEGATO_2.Attribute_nome_file);
                    if (pathAllegato != null)
                    {
                        allegati.Add(new Beans.Allegato
                        {
                            FullPathName = pathAllegato,
                            IdPazienteMw = new Beans.IdMwPatient(diagnostic.Attribute_id_paziente_mw),
                            IdMedico = new Beans.IdMwUser(diagnostic.Userid),
                            Tipo = Beans.TipoAllegato.EXTERNAL_DOCUMENT,
                            Riferimento = "cart_accert",
                            Id = MilleBridgeUtility.getUid6(),
                            Annotazione = diagnostic.Attribute_id_referto_mw,
                            Pagina = 1
                        });
                    }
                }

                #endregion Gestione allegati del referto
            }
            catch (Exception ex)
            {
                LogError("Acquisizione allegato fallita: " + ex.Message, ex);
            }
            return allegati;
        }

        private static string CombineInFolder(string folder, string fileName)
        {
            var path = System.IO.Path.Combine(folder, fileName);
            // The base folder is normalised to a full path ending in exactly one separator, so a
            // sibling such as "reports2" cannot pass as a child of "reports"; an empty folder is
            // resolved against the current directory.
            var baseFull = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar)
                + System.IO.Path.DirectorySeparatorChar;
            var full = System.IO.Path.GetFullPath(path);
            // Returns the combined path only when the resolved file stays inside the folder of the
            // imported file; a name such as "..\x.pdf" resolves outside it and yields null, and
            // the caller then skips that attachment.
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase) ? path : null;
        }

        /// <summary>
        /// Aggiunge il valore delle proprietà della risorsa passata come parametro all'oggetto <see cref="Report"/>.
        /// </summary>
        /// <typeparam name="T">Classe che implementa l'interfaccia <see cref="IResource"/></typeparam>
        internal static Report GetReport<T>(this T resource, ResourceStatus status, string statusNote) where T : IResource
        {
            string GetDescrizione(IResource res)
            {
                string descrizione = string.Empty;
                if (res is Vaccination)
                {
                    // The nested helpers test res but cast the outer resource; the two are always
                    // the same object here.
                    descrizione = (resource as Vaccination).Nome_vaccino ?? "";
                }
                else if (res is Diagnostic)
                {
                    descrizione = (resource as Diagnostic).Io_nome_mittente_accertamento ?? "";
                }
                return descrizione;
            }

            string GetDettagli1(IResource res)
            {
                string dettagli = string.Empty;
                if (res is Vaccination)
                {
                    Vaccination v = resource as Vaccination;
                    var farmaco = !string.IsNullOrWhiteSpace(v.Nome_farmaco) ? " " + v.Nome_farmaco : string.Empty;
                    var dose = !string.IsNullOrWhiteSpace(v.Numero_richiamo) ? $" (dose {v.Numero_richiamo})" : string.Empty;
                    dettagli = $"{farmaco}{dose}";
                }
                else if (res is Diagnostic)
                {
                    Diagnostic diag = resource as Diagnostic;

                    // Codes 7167 and 7276 show the linked report rowid and the report file time
                    // instead of execution and request dates; a null Codice_mw_prescrizione throws
                    // here.
                    if (diag.Codice_mw_prescrizione.Equals("7167") || diag.Codice_mw_prescrizione.Equals("7276"))
                    {
                        // Missing values are shown as "N.D." so the review line is never blank.
                        dettagli += $"associato al rowid: {(!string.IsNullOrWhiteSpace(diag.Attribute_id_referto_mw) ? diag.Attribute_id_referto_mw : "N.D.")}{Environment.NewLine}";
                    }
                    else
                    {
                        var dataEsecuzione = diag.Data_esecuzione;
                        dettagli += $"data esecuzione: {(!string.IsNullOrWhiteSpace(dataEsecuzione) ? dataEsecuzione : "N.D.")}{Environment.NewLine}";
                    }
                }
                return dettagli;
            }

            string GetDettagli2(IResource res)
            {
                string dettagli = string.Empty;
                if (res is Vaccination)
                {
                    dettagli = (resource as Vaccination).Data_esecuzione + " (data esecuzione)";
                }
                else if (res is Diagnostic)
                {
                    Diagnostic diag = resource as Diagnostic;

                    if (diag.Codice_mw_prescrizione.Equals("7167") || diag.Codice_mw_prescrizione.Equals("7276"))
                    {
                        dettagli += $"data refertazione: {diag.File_timestamp.ToString("dd/MM/yyyy HH:mm:ss")}{Environment.NewLine}";
                    }
                    else
                    {
                        var dataRichiesta = diag.Data_richiesta;
                        dettagli += $"data richiesta: {(!string.IsNullOrWhiteSpace(dataRichiesta) ? dataRichiesta : "N.D.")}{Environment.NewLine}";
                    }
                }
                return dettagli;
            }

            return new Report
            {
                Report_id = resource.Report_id,
                File_id = resource.File_id,
                File_md5 = resource.File_md5,
                File_fullname = resource.File_fullname,
                File_timestamp = resource.File_timestamp,
                Import_timestamp = resource.Import_timestamp,
                Resource_md5 = resource.Resource_md5,
                Status = status,
                Userid = resource.Userid,
                Codice_fiscale_medico_destinatario = resource.Codice_fiscale_medico_destinatario,
                Cognome_medico_destinatario = string.Empty,
                Nome_medico_destinatario = string.Empty,
                Attribute_io_id_paziente = resource.Attribute_io_id_paziente,
                Attribute_id_paziente_mw = resource.Attribute_id_paziente_mw,
                Attribute_id_risorsa_mw = resource.Attribute_id_risorsa_mw,
                Codice_fiscale = resource.Codice_fiscale,
                Cognome = resource.Cognome,
                Nome_persona = resource.Nome_persona,
                Tipo_risorsa = resource.Tipo_risorsa,
                Descrizione_risorsa = GetDescrizione(resource),
                Dettaglio = GetDettagli1(resource),
                Info_aggiuntive = GetDettagli2(resource),
                Nota_status = statusNote
            };
        }

        internal static IResource GetResource(this Dictionary<string, string> resourceRow)
        {
            // Enum.Parse throws on an unknown or missing tipo_risorsa; only known values not
            // listed below return null.
            switch ((ResourceType)Enum.Parse(typeof(ResourceType), resourceRow["tipo_risorsa"]))
            {
                case ResourceType.ANAGRAFICA:
                    return resourceRow.GetResource<Patient>();
                case ResourceType.REFERTO:
                    return resourceRow.GetResource<Diagnostic>();
                case ResourceType.VACCINAZIONE:
                    return resourceRow.GetResource<Vaccination>();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Inizializza l'oggetto <see cref="IResource"/> con il valore delle proprietà passate dal parametro resourceRow.
        /// </summary>
        /// <typeparam name="T">Classe che implementa l'interfaccia <see cref="IResource"/></typeparam>
        internal static T GetResource<T>(this Dictionary<string, string> resourceRow) where T : IResource, new()
        {
            return Activator.CreateInstance<T>().SetValues(resourceRow);
        }

        /// <summary>
        /// Imposta il valore delle proprietà dell'oggetto <see cref="IResource"/> passate dal parametro resourceRow.
        /// </summary>
        /// <typeparam name="T">Classe che implementa l'interfaccia <see cref="IResource"/></typeparam>
        internal static T SetValues<T>(this T resource, Dictionary<string, string> resourceRow)
        {
            // Starts the walk at the top level with no column prefix.
            SetPropertyValuesRecursive(resource, null);

            void SetPropertyValuesRecursive(object obj, string prefix = null)
            {
                try
                {
                    foreach (PropertyInfo p in obj.GetType().GetProperties())
                    {
                        if (!p.IsRecursive())
                        {
                            // Column keys are the lower-cased property name, prefixed with the
                            // lower-cased names of the enclosing properties joined by "_", so a
                            // property Attribute_nome_file under ALLEGATO_1 reads column
                            // "allegato_1_attribute_nome_file".
                            if (resourceRow.TryGetValue(prefix + p.Name.ToLower(), out string columnValue))
                            {
                                // Enum properties are parsed by name and fail on unknown text;
                                // int? columns that do not parse become null instead of throwing;
                                // every other type goes through Convert.ChangeType on the
                                // underlying non-nullable type, so an unparsable value throws.
                                p.SetValue(obj,
                                           !p.PropertyType.IsEnum
                                           ? (p.PropertyType == typeof(int?)
                                              ? (int.TryParse(columnValue, out int pResult) ? pResult : default(int?))
                                              : Convert.ChangeType(columnValue, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType))
                                           : Enum.Parse(p.PropertyType, columnValue));
                            }
                        }
                        else
                        {
                            // Nested objects are filled in place through their getter, so the
                            // child instance must already exist on the new object; a null child
                            // fails on GetType.
                            SetPropertyValuesRecursive(p.GetValue(obj), p.Name.ToLower() + "_");
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
            return resource;
        }

        internal static bool IsRecursive(this PropertyInfo property)
        {
            // Viene effettuata la ricerca ricorsiva sulle sottoclassi, se il tipo di proprietà è una stringa
            // oppure un tipo primitivo o enum (o su di essi può essere centrata la nullabilità) tale restituisce false, 
            // in caso contrario viene effettuata la ricerca ricorsiva delle proprietà passando per la relativa getvalue
            return !((Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType).IsPrimitive 
                || property.PropertyType.IsEnum 
                || property.PropertyType == typeof(string) 
                || property.PropertyType == typeof(DateTime)
                || property.PropertyType == typeof(DateTime?));
        }

        /// <summary>
        /// Doubles single quotes and wraps the text in quotes for SQL literals; null yields ''.
        /// </summary>
        internal static string ToQuote(this string stringToQuote) => $"'{stringToQuote?.Replace("'", "''")}'";

        /// <summary>
        /// Metodo di utility per <see cref="MilleBridge.MilleMessanger"/> invocato da una mobile o desktop che restituisce la lista 
        /// degli utenti medici ai quali devono essere mostrati i referti. 
        /// Ovvero in caso di associato restituisce il medico principale mentre per il medico principale restituisce se stesso. 
        /// </summary>
        /// <param name="user">L'utente medico o l'associato per cui restituire la lista dei medici a cui mostrare i referti.</param>
        /// <returns>Lista di medici dell'utente passato come parametro</returns>
        public static List<Beans.IUser> GetMediciDestinatariPerMilleReporter(this Beans.IUser user)
        {
            try
            {
                // Associates get the doctors they are associated with; any other user type gets a
                // list with only itself.
                return (user.Tipo.Equals(TipoUtente.ASSOCIATO))
                        ? /* è un medico associato => lista dei medici associati */ user.GetMedicoEAssocianti()
                        : /* è un medico singolo => il medico stesso */ new List<Beans.IUser> { user };
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Metodo di utility per <see cref="MilleBridge.MilleMessanger"/> invocato da una mobile o desktop che restituisce la lista 
        /// degli utenti medici che devono essere messi in relazione. 
        /// Ovvero in caso di associato restituisce il medico principale e il medico stesso mentre per il medico principale restituisce solo se stesso. 
        /// </summary>
        /// <param name="user">L'utente medico o l'associato per cui restituire la lista dei medici a cui mostrare i referti.</param>
        /// <returns>Lista di medici dell'utente passato come parametro</returns>
        public static List<Beans.IUser> GetMedicoEAssocianti(this Beans.IUser user)
        {

            try
            {
                using (UserAdapter ua = new UserAdapter(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())))
                {
                    // user?.IdMw passes null for a null user, but user.Tipo below then throws.
                    var userModel = ua.GetTitolariACuiSonoAssociato(user?.IdMw);
                    List<string> listCfAttuale = userModel.Select(u => u.CodiceFiscale).ToList();

                    //Per fix ma 2132
                    if (user.Tipo != TipoUtente.ASSOCIATO)
                    {
                        // The user is appended only if its tax code is not already among the
                        // returned ones, which avoids duplicates.
                        if (!listCfAttuale.Contains(user?.CodiceFiscale))
                        {
                            userModel.Add(user);
                        }
                    }
                    return userModel;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Metodo di utility per <see cref="MilleBridge.MilleMessanger"/> invocato da una mobile o desktop che restituisce la lista 
        /// del cf degli utenti medici che devono essere messi in relazione. 
        /// Ovvero in caso di associato restituisce il medico principale e il medico stesso mentre per il medico principale restituisce solo se stesso. 
        /// </summary>
        /// <param name="user">L'utente medico o l'associato per cui restituire la lista dei medici a cui mostrare i referti.</param>
        /// <returns>Lista di medici dell'utente passato come parametro</returns>
        public static List<string> GetListaCfMedicoEAssocianti(this Beans.IUser user)
        {
            return user.GetMedicoEAssocianti().Select(u => u.CodiceFiscale).ToList();
        }

        internal static Beans.IUser GetUserFromId(this string idUser)
        {
            Beans.IUser ret;
            try
            {
                using (UserAdapter ua = new UserAdapter(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())))
                {
                    ret = ua.GetUserFromId(idUser);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return ret;
        }
       
        /// <summary>
        /// Metodo di utility che restituisce l'utente a partire da un dato codice fiscale
        /// </summary>
        /// <param name="cfUser"></param>
        /// <returns></returns>
        internal static Beans.IUser GetUserFromCF(this string cfUser)
        {
            Beans.IUser ret;
            try
            {
                using (UserAdapter ua = new UserAdapter(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())))
                {
                    ret = ua.GetUserFromCF(cfUser);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return ret;
        }

        internal static ResourceType GetTipoRisorsaFromTipoXml(this string tipo_xml)
        {
            switch (tipo_xml)
            {
                // The input "ANAGRAFICA" is upper case while GetTipoXml returns "Anagrafica", so
                // the two do not round-trip for this type.
                case "ANAGRAFICA":
                    return ResourceType.ANAGRAFICA;
                case "Ritorno_referti":
                    return ResourceType.REFERTO;
                case "Vaccinazioni":
                    return ResourceType.VACCINAZIONE;
                default:
                    // Unknown XML types map to TIPO_RISORSA_NON_GESTITO rather than throwing.
                    return ResourceType.TIPO_RISORSA_NON_GESTITO;
            }
        }

        internal static string GetTipoXml(this ResourceType resourceType)
        {
            switch (resourceType)
            {
                case ResourceType.ANAGRAFICA:
                    return "Anagrafica";
                case ResourceType.REFERTO:
                    return "Ritorno_referti";
                case ResourceType.VACCINAZIONE:
                    return "Vaccinazioni";
                default:
                    // The reverse mapping throws for unhandled types, including
                    // TIPO_RISORSA_NON_GESTITO.
                    throw new Exception($"Tipo risorsa non gestita: {resourceType}");
            }
        }

        /// <summary>
        /// Metodo che restituisce il nome della tabella in cui è memorizzata la risorsa passata come parametro
        /// </summary>
        /// <param name="resourceType"></param>
        /// <returns></returns>
        internal static string GetTableName(this ResourceType resourceType)
        {
            // Unhandled types yield an empty table name, which callers must check before building
            // queries.
            return resourceType.Equals(ResourceType.ANAGRAFICA)
                ? "imp_patients"
                : resourceType.Equals(ResourceType.VACCINAZIONE)
                    ? "imp_vaccinations"
                    : resourceType.Equals(ResourceType.REFERTO)
                        ? "imp_diagnostics"
                        : string.Empty;
        }

        /// <summary>
        /// Metodo utilizzato per tradurre lo step successivo all'identificazione.
        /// In caso di vaccinazione lo step successivo diventa l'acquisizione, per il referto viene rimesso in approvazione
        /// </summary>
        /// <param name="resourceType">Tipo risorsa per la quale richiedere le operazioni successive al riconoscimento</param>
        /// <returns>Nuovo status che assumerà la risorsa</returns>
        internal static ResourceStatus GetPostIdentificationStatus(this ResourceType resourceType)
        {
            // Every type other than vaccination goes back to approval after identification.
            return !resourceType.Equals(ResourceType.VACCINAZIONE) ? ResourceStatus.DA_APPROVARE : ResourceStatus.DA_ACQUISIRE;
        }

        #endregion Conversion extensions
    }
}
