/*
 * Builds a full patient record by reading the patient's demographic data through PazienteAdapter
 * and then adding problems, allergies, exemptions, vaccines, therapies, tests, measurements and
 * blood group. Each of these lists is fetched by its own private helper, which builds a fresh
 * adapter from the shared connection parameters. The lookups by fiscal code and by id both end in
 * GetPaziente, which copies the demographic fields and then calls the helpers one after another.
 * The write methods store a single measurement or test, first giving it an id from
 * GetIdUnivocoPerAccertamento when none is set. IsPazienteArruolato checks whether the patient has
 * a current entry in register "0037".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Beans;
using Beans.Beans;
using Utility;
using Beans.Interface;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using MilleBridge;
using DAO.Millewin;

namespace HealthBook.Manager.Services
{
    public class PazienteService
    {
        /// <summary>
        /// Set only by the constructor. Every helper builds a new adapter or storage object from it
        /// on each call, so no adapter is kept between calls.
        /// </summary>
        private DBConnectionParams _connectionParams;

        #region GETS

        /// <summary>
        /// The five measurement readers here all use the same filter. An item is kept only if it
        /// has an IdMedico whose IdStr is not "MILBOOK", so readings with no IdMedico are dropped
        /// too.
        /// </summary>
        private List<Glicemia> GetListaRilevamentiGlicemia(IdMwPatient idMwPatient)
        {
            return new MisureAdapter(this._connectionParams).GetGlicemieByPatient(idMwPatient.IdStr, null, true).FindAll((Glicemia item) => item.IdMedico is object && item.IdMedico.IdStr != "MILBOOK");
        }
        private List<MisurePressione> GetListaRilevamentiPressione(IdMwPatient idMwPatient)
        {
            return new PressioneAdapter(this._connectionParams).GetPressioneByPatient(idMwPatient.IdStr, null, true).FindAll((MisurePressione item) => item.IdMedico is object && item.IdMedico.IdStr != "MILBOOK");
        }
        private List<Altezza> GetListaRilevazioniAltezza(IdMwPatient idMwPatient)
        {
            return new MisureAdapter(this._connectionParams).GetAltezzeByPatient(idMwPatient.IdStr, null, true).FindAll((Altezza item) => item.IdMedico is object && item.IdMedico.IdStr != "MILBOOK");
        }
        private List<Peso> GetListaRilevazioniPeso(IdMwPatient idMwPatient)
        {
            return new MisureAdapter(this._connectionParams).GetMisurePesoByPatient(idMwPatient.IdStr, null, true).FindAll((Peso item) => item.IdMedico is object && item.IdMedico.IdStr != "MILBOOK");
        }
        private List<BMI> GetListaBMI(IdMwPatient idMwPatient)
        {
            return new MisureAdapter(this._connectionParams).GetBmiByPatient(idMwPatient.IdStr, null, true).FindAll((BMI item) => item.IdMedico is object && item.IdMedico.IdStr != "MILBOOK");
        }

        /// <summary>
        /// Asks only for test code "2631", the same code SetINRPaziente stores under, so readings
        /// written there are the ones returned here.
        /// </summary>
        private List<Accertamento> GetAccertamentiPaziente(IdMwPatient idMwPatient)
        {
            AccertamentoPrescrAdapter ad = new AccertamentoPrescrAdapter(this._connectionParams);
            List<string> cdgs = new List<string>();
            cdgs.Add("2631"); // richiediamo INR
            return ad.GetAccertamenti(idMwPatient.IdStr, null, null, cdgs, false, false, true);
        }

        /// <summary>
        /// Reads the first result for code " 906" and reshapes its ValoreBreve. The leading space
        /// is part of the code as it is passed to the adapter.
        /// </summary>
        private string GetGruppoSanguigno(IdMwPatient idMwPatient)
        {
            AccertamentoPrescrAdapter ad = new AccertamentoPrescrAdapter(this._connectionParams);
            List<string> cdgs = new List<string>();
            cdgs.Add(" 906");
            List<Accertamento> accertamentoGruppoSanguigno = ad.GetAccertamenti(idMwPatient.IdStr, null, null, cdgs, true, true, true);
            // A null or empty result list means no blood group is recorded, so null is returned
            // instead of an empty string.
            if (accertamentoGruppoSanguigno == null) return null;
            if (accertamentoGruppoSanguigno.Count == 0) return null;
            string gruppoSanguigno = accertamentoGruppoSanguigno[0].ValoreBreve;
            // A null or empty ValoreBreve is returned unchanged, so callers may get either null or
            // "".
            if (string.IsNullOrEmpty(gruppoSanguigno)) return gruppoSanguigno;
            // The value is split on '|'. The first part is the group, and a second part, if
            // present, is appended after "Rh". For example "A|+" gives "ARh+" and "0" gives "0".
            // Any parts after the second are ignored.
            string[] grsp = gruppoSanguigno.Split('|');
            if (grsp == null) return null;
            if (grsp.Length == 0) return null;
            gruppoSanguigno = grsp[0];
            if (grsp.Length > 1) gruppoSanguigno += "Rh" + grsp[1];
            return gruppoSanguigno;
        }


        /// <summary>
        /// Recupera le terapie in corso.
        /// </summary>
        private List<Terapia> GetTerapiePaziente(IdMwPatient idMwPatient)
        {
            return new TerapiaAdapter(this._connectionParams).GetTerapieByPatient(idMwPatient.IdStr, null, null, true, true);
        }


        /// <summary>
        /// Recupera la lista dei vaccini effettuati.
        /// </summary>
        private List<Vaccino> GetListaVaccinazioni(IdMwPatient idMwPatient)
        {
            // Only vaccines of extraction type VISIBLE_SINTESI are returned.
            return new VaccinoAdapter(this._connectionParams).GetVaccinoByPatient(idMwPatient.IdStr, null, TipoEstrazioneVaccino.VISIBLE_SINTESI);
        }

        /// <summary>
        /// Recupera le esenzioni del paziente.
        /// </summary>
        private List<Esenzione> GetListaEsenzioni(IdMwPatient idMwPatient)
        {
            var res = new EsenzioniPrescrAdapter(this._connectionParams).GetEsenzioniByPatient(idMwPatient.IdStr, null, true, false);

            string codice_regione = string.Empty;

            // The region code is read once through a MilleDbStorage, which the using block
            // disposes before the loop starts. The same code is then reused for every exemption.
            using (MilleDbStorage stprc = new MilleDbStorage(this._connectionParams))
            {
                codice_regione = stprc.GetRecuperaCodiceRegione();
            }

            foreach (Esenzione esenzione in res)
            {
                // A failure while mapping one exemption is swallowed. That item's CodiceEsterno
                // stays as it was and the loop moves on to the next exemption.
                try
                {
                    // With no region code, no mapping is attempted and CodiceEsterno keeps
                    // whatever the adapter returned.
                    if (!string.IsNullOrEmpty(codice_regione))
                    {
                        esenzione.CodiceEsterno = Millewin.codice_esenzione_millewin_to_regionale(esenzione.Codice, codice_regione, null);
                    }
                }
                catch
                {

                }
            }
            return res;
        }

        /// <summary>
        /// Recupera la lista delle allergie.
        /// </summary>
        private List<Allergia> GetListaAllergie(IdMwPatient idMwPatient)
        {
            var lstAllergie = new AllergiaAdapter(this._connectionParams).GetAllergieByPatient(idMwPatient.IdStr, null, true, true);

            // Intolerances are read separately and appended after the allergies. The returned list
            // therefore holds the allergies first, followed by the converted intolerances.
            var lstIntolleranze = new IntolleranzeAdapter(this._connectionParams).GetIntolleranzeByPatient(idMwPatient.IdStr, null, true, true);

            foreach (Intolleranza intolleranza in lstIntolleranze)
            {
                // Each intolerance becomes an Allergia of type ALLERGIA, keeping its Id, codes,
                // description and reaction.
                Allergia allergia = new Allergia();

                allergia.Id = intolleranza.Id;

                // DataInizio is filled from the intolerance's registration date.
                allergia.DataInizio = intolleranza.DataRegistrazione;
                allergia.Tipo = TipoAllergia.ALLERGIA;
                allergia.Descrizione = intolleranza.Descrizione;
                allergia.DataRegistrazione = intolleranza.DataRegistrazione;
                allergia.Reazione = intolleranza.Reazione;
                allergia.Codice = intolleranza.Codice;
                allergia.CodiceTipo = intolleranza.CodiceTipo;

                lstAllergie.Add(allergia);
            }

            return lstAllergie;
        }

        /// <summary>
        /// Recupera la lista dei problemi attivi.
        /// </summary>
        private List<Problema> GetListaProblemiAperti(IdMwPatient idPaziente)
        {
            List<Problema> lstProblemiAperti = new List<Problema>();

            List<Problema> lstProblemiMW = new ProblemaPrescrAdapter(this._connectionParams).GetProblemiByPatient(false, idPaziente.IdStr, null, false, true, true, false);
            foreach (Problema problema in lstProblemiMW)
            {
                // A problem is kept only when both Id and Icd9 are non-empty. Its Icd9 must also
                // not start with "995.3", "995.9" or "V14", and must not be exactly "V45.2",
                // "V45.3" or "V45.4". Because the last three are exact matches, "V45.21" is kept
                // while "V14.1" is dropped.
                if (!string.IsNullOrEmpty(problema.Id) && !string.IsNullOrEmpty(problema.Icd9) && !problema.Icd9.StartsWith("995.3") && !problema.Icd9.StartsWith("995.9") && !problema.Icd9.StartsWith("V14") && !"V45.2".Equals(problema.Icd9) && !"V45.3".Equals(problema.Icd9) && !"V45.4".Equals(problema.Icd9))
                {
                    lstProblemiAperti.Add(problema);
                }
            }

            return lstProblemiAperti;
        }
        #endregion GETS
        #region public methods
        public PazienteService(Utility.DBConnectionParams connectionParams)
        {
            _connectionParams = connectionParams;
        }

        /// <summary>
        /// Looks the patient up by fiscal code, limited to the given doctor's id and evaluated at
        /// DateTime.Now. The full record is built from the first match.
        /// </summary>
        public PazienteMW GetPazienteByCodiceFiscale(IIdMw idMedico, String codicefiscale)
        {
            // aggiunto per task. 41225
            List<IPaziente> listaPazienti = new PazienteAdapter(this._connectionParams).GetPatient(new List<String> { codicefiscale }, new List<string> { idMedico.IdStr }, null, null, null, DateTime.Now);
            // An empty result raises an exception whose message names both the fiscal code and the
            // doctor id.
            if (listaPazienti?.Count <= 0)
            {
                throw new Exception("Paziente " + codicefiscale+ " per utente " + idMedico.IdStr + " non trovato.");
            }

            return GetPaziente(listaPazienti[0]);
        }

        public IPaziente GetPazienteLightByCodiceFiscale(IIdMw idMedico, String codicefiscale)
        {
            // Returns the adapter's patient as it is, without the clinical lists that GetPaziente
            // adds.
            return new PazienteAdapter(this._connectionParams).GetPatientFromCF(idMedico.IdStr, codicefiscale);
        }

        /// <summary>
        /// Ex PazienteService - task. 41225
        /// Metodo spostato qui e modificato per restituire la corretta tipologia di paziente, 
        /// in modo che non crei problemi nelle integrazioni terze e per futuri porting pridadex.
        /// </summary>
        public PazienteMW GetPazienteById(IdMwPatient idMwPatient)
        {
            // If the adapter returns null, GetPaziente turns that into an exception.
            IPaziente pb = new PazienteAdapter(this._connectionParams).GetPatientFromId(idMwPatient.IdStr);

            return GetPaziente(pb);
        }

        public bool IsPazienteArruolato(IdMwPatient idMwPatient)
        {
            RegistriAdapter registriAdapter = new RegistriAdapter(_connectionParams);
            // Takes the first register entry whose NumeroRegistro is "0037"; the patient's other
            // registers are ignored.
            var registroDiabetici = registriAdapter.GetRegistriByPatient(idMwPatient.IdStr, null).Find(x => x.NumeroRegistro == "0037");
            // Example: if DataFineAutorizzazione was yesterday the result is false; if it is today
            // the result is true.
            bool pazienteArruolato = registroDiabetici != null && (registroDiabetici.DataFineAutorizzazione == null || registroDiabetici.DataFineAutorizzazione >= DateTime.Today); // anche se non hanno data di fine == nessuna data fine -> quindi vale.
            return pazienteArruolato;
        }

        private PazienteMW GetPaziente(IPaziente pb)
        {
            // A null patient is reported as an exception rather than as an empty record.
            if (pb == null) throw new Exception("Paziente non trovato");

            PazienteMW pazienteMW = new PazienteMW();
            pazienteMW.ErrorMessage = pb.ErrorMessage;
            // When the adapter reports an error, the record comes back with only ErrorMessage
            // filled, and none of the helper queries below run.
            if (!string.IsNullOrEmpty(pazienteMW.ErrorMessage))
            {
                return pazienteMW;
            }
            pazienteMW.Id = pb.Id;
            pazienteMW.Cognome = pb.Cognome;
            pazienteMW.Nome = pb.Nome;
            pazienteMW.DataNascita = pb.DataNascita;
            pazienteMW.CodiceFiscale = pb.CodiceFiscale;
            pazienteMW.ComuneNascita = pb.ComuneNascita;
            pazienteMW.CodiceComuneNascita = pb.CodiceComuneNascita;
            pazienteMW.ProvinciaNascita = pb.ProvinciaNascita;
            pazienteMW.Residenza = pb.Residenza;
            pazienteMW.Domicilio = pb.Domicilio;
            pazienteMW.Sesso = pb.Sesso;
            // These assignments write into the existing Appartenenza and Assistenza objects of the
            // new PazienteMW. Both that object and pb must expose non-null objects there, or a
            // NullReferenceException is thrown.
            pazienteMW.Appartenenza.Codice = pb.Appartenenza.Codice;
            pazienteMW.Appartenenza.Provincia = pb.Appartenenza.Provincia;
            pazienteMW.Appartenenza.CodiceRegione = pb.Appartenenza.CodiceRegione;
            pazienteMW.Assistenza.Codice = pb.Assistenza.Codice;
            pazienteMW.Assistenza.Provincia = pb.Assistenza.Provincia;
            pazienteMW.Assistenza.CodiceRegione = pb.Assistenza.CodiceRegione;

            pazienteMW.Email = pb.Email;

            pazienteMW.Cellulare = pb.Cellulare;
            pazienteMW.Telefono = pb.Telefono;
            pazienteMW.LivelloPrivacy = pb.LivelloPrivacy;
            pazienteMW.MmgDataRevoca = pb.MmgDataRevoca;

            // Decesso is overwritten only when pb has one; otherwise PazienteMW keeps its own
            // default.
            if (pb.Decesso != null)
            {
                pazienteMW.Decesso = pb.Decesso;
            }

            // lista dei problemi
            pazienteMW.Problemi = GetListaProblemiAperti(pazienteMW.IdMw);

            // lista delle Allergie
            pazienteMW.Allergie = GetListaAllergie(pazienteMW.IdMw);

            // lista delle esenzioni
            pazienteMW.Esenzioni = GetListaEsenzioni(pazienteMW.IdMw);

            // lista degli vaccini
            pazienteMW.Vaccini = GetListaVaccinazioni(pazienteMW.IdMw);

            // terapie
            pazienteMW.Terapie = GetTerapiePaziente(pazienteMW.IdMw);

            // Accertamenti
            pazienteMW.Accertamenti = GetAccertamentiPaziente(pazienteMW.IdMw);

            // lista delle misurazioni 
            pazienteMW.RilevazioniBMI = GetListaBMI(pazienteMW.IdMw);
            pazienteMW.RilevazioniPeso = GetListaRilevazioniPeso(pazienteMW.IdMw);
            pazienteMW.RilevazioniAltezza = GetListaRilevazioniAltezza(pazienteMW.IdMw);
            pazienteMW.Pressioni = GetListaRilevamentiPressione(pazienteMW.IdMw);
            pazienteMW.RilevazioniGlicemia = GetListaRilevamentiGlicemia(pazienteMW.IdMw);

            // The blood group is fetched last. Like every list above, it goes through an adapter
            // created just for this call.
            pazienteMW.GruppoSanguigno = GetGruppoSanguigno(pazienteMW.IdMw);

            return pazienteMW;
        }

   
        /// <summary>
        /// Peso, Altezza and BMI get a new id only when Id is null, so an empty-string Id is stored
        /// as it is. The glycaemia, test and pressure setters below replace an empty Id as well.
        /// </summary>
        public void SetPesoPaziente(Peso misurazione)
        {
            if (misurazione.Id == null)
            {
                misurazione.Id = GetIdUnivocoPerAccertamento(misurazione.IdPazienteMw.IdStr);
            }
            // The single reading is wrapped in a list because MisureAdapter.Store takes a list.
            List<Peso> listaPeso = new List<Peso>();
            listaPeso.Add(misurazione);
            new MisureAdapter(this._connectionParams).Store(listaPeso, true);
        }
        
        public void SetAltezzaPaziente(Altezza misurazione)
        {
            if (misurazione.Id == null)
            {
                misurazione.Id = GetIdUnivocoPerAccertamento(misurazione.IdPazienteMw.IdStr);
            }
            List<Altezza> listaAltezza = new List<Altezza>();
            listaAltezza.Add(misurazione);
            new MisureAdapter(this._connectionParams).Store(listaAltezza, true);
        }


        public void SetBMIPaziente(BMI misurazione)
        {
            if (misurazione.Id == null)
            {
                misurazione.Id = GetIdUnivocoPerAccertamento(misurazione.IdPazienteMw.IdStr);
            }
            List<BMI> listaBMI = new List<BMI>();
            listaBMI.Add(misurazione);
            new MisureAdapter(this._connectionParams).Store(listaBMI, true);
        }

        public void SetGlicemiaPaziente(Glicemia misurazione)
        {
            if (string.IsNullOrEmpty(misurazione.Id))
            {
                misurazione.Id = GetIdUnivocoPerAccertamento(misurazione.IdPazienteMw.IdStr);
            }
            List<Glicemia> listaGlicemia = new List<Glicemia>();
            listaGlicemia.Add(misurazione);

            // Unlike the weight, height and BMI stores, glycaemia is stored with the extra code
            // "4249". The test setters below each pass their own code in the same way.
            new MisureAdapter(this._connectionParams).Store(listaGlicemia, true, "4249");

        }

        public void SetTemperaturaPaziente(Accertamento misurazione)
        {
            if (string.IsNullOrEmpty(misurazione.Id))
            {
                misurazione.Id = GetIdUnivocoPerAccertamento(misurazione.IdPazienteMw.IdStr);
            }
            new AccertamentoPrescrAdapter(this._connectionParams).Store(misurazione, true, "4333");
        }


        public void SetFRPaziente(Accertamento misurazione)
        {
            if (string.IsNullOrEmpty(misurazione.Id))
            {
                misurazione.Id = GetIdUnivocoPerAccertamento(misurazione.IdPazienteMw.IdStr);
            }
            new AccertamentoPrescrAdapter(this._connectionParams).Store(misurazione, true, "4484");
        }

        public void SetSaturazionePaziente(Accertamento misurazione)
        {
            if (string.IsNullOrEmpty(misurazione.Id))
            {
                misurazione.Id = GetIdUnivocoPerAccertamento(misurazione.IdPazienteMw.IdStr);
            }
            new AccertamentoPrescrAdapter(this._connectionParams).Store(misurazione, true, "4485");
        }


        public void SetINRPaziente(Accertamento misurazione)
        {
            if (string.IsNullOrEmpty(misurazione.Id))
            {
                misurazione.Id = GetIdUnivocoPerAccertamento(misurazione.IdPazienteMw.IdStr);
            }
            // "2631" matches the code GetAccertamentiPaziente asks for, so INR readings stored
            // here come back in the patient's Accertamenti.
            new AccertamentoPrescrAdapter(this._connectionParams).Store(misurazione, true, "2631");
        }


        public void SetMisurePressionePaziente(MisurePressione misurazione)
        {
            if (string.IsNullOrEmpty(misurazione.Id))
            {
                misurazione.Id = GetIdUnivocoPerAccertamento(misurazione.IdPazienteMw.IdStr);
            }
            List<MisurePressione> listaMisurePressione = new List<MisurePressione>();
            listaMisurePressione.Add(misurazione);
            // Blood pressure is stored through PressioneAdapter, the same adapter
            // GetListaRilevamentiPressione reads from.
            new PressioneAdapter(this._connectionParams).Store(listaMisurePressione, true);
        }

        #endregion

        /// <summary>
        /// Draws ids from MilleBridgeUtility.getUid6 until GetAccertamentoByID finds no test with
        /// that id for this patient. Uniqueness is therefore checked only against that patient's
        /// existing tests, at the moment of the call. The same ids are used for weight, height,
        /// BMI, glycaemia and pressure readings.
        /// </summary>
        private string GetIdUnivocoPerAccertamento(String idPaziente)
        {
            String id = String.Empty;
            AccertamentoPrescrAdapter adapter = new AccertamentoPrescrAdapter(_connectionParams);

            do
            {
                id = MilleBridgeUtility.getUid6();
            }
            while (adapter.GetAccertamentoByID(id, idPaziente) != null);

            return id;
        }
    }
}
