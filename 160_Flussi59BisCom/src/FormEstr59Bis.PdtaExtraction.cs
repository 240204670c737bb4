/*
 * Extracts care-pathway records for one user over the date range in the _dDa and _dA pickers,
 * attaches each record to a patient object, and records value errors on that patient. EstraiPdta3
 * loads PDTA3 rows, builds a patient per row through Estrazione59BisManager, normalises lab values
 * and hands the pairs to CompilaDatiSupplementari. That method validates them, fills
 * _listaAssistiti and _PDTA, and stores the dictionary in _DizAssistitoPdta. EstraiPdta15 takes
 * the same user and range through ManagerPdta15 instead. CompilaListaPpip attaches service rows,
 * fetched by a fixed code list, to an existing patient list and grows that list when needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Elvetia.Millewin.Contract;
using IXRIVEX;
using LACN;
using Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;


namespace Flussi59BisCom
{
    public partial class FormEstr59Bis : Form
    {

        /// <summary>
        /// Resets the shared patient and PDTA lists, so these hold only this run's results once
        /// CompilaDatiSupplementari refills them.
        /// </summary>
        private void EstraiPdta3(Beans.User u, bool includiPrivitrattabili)
        {
            _listaAssistiti = new List<Assistito59Bis>();
            _PDTA = new List<PDTA3>();
            double d;
            Dictionary<Assistito59Bis, PDTA3> dizReturn = new Dictionary<Assistito59Bis, PDTA3>();
            List<PDTA3> elencoPDTA3 = null;

            PDTA3data nera3 = new PDTA3data(_ConnectionParams);
            // Rows are filtered by the user's string id and by both picker values, read once here.
            elencoPDTA3 = nera3.EstraiDati(u.IdMw.IdStr, _dDa.Value, _dA.Value);

            // Si crea gli assistiti a partire dal codice assistito tipo AS_CODICI
            using (Estrazione59BisManager manager = new Estrazione59BisManager(_mwProxy, _dbSuffix))
            {
                foreach (PDTA3 pdta in elencoPDTA3)
                {
                    // A null patient means the row is dropped entirely: it gets no normalisation
                    // and no dictionary entry.
                    Assistito59Bis a = manager.CreaAssistito(pdta.CodicePaziente);
                    if (a != null)
                    {
                        if (!string.IsNullOrEmpty(pdta.RegMCV10Anni))
                        {
                            // The marker substring is removed before the numeric test, so a value
                            // that only carried that prefix can still parse.
                            pdta.RegMCV10Anni = pdta.RegMCV10Anni.Replace("â‰¥", string.Empty);

                            // Keeps the text when it parses as a double and otherwise replaces it
                            // with CheckValues.NOT_VALORIZED. For example, "abc" becomes
                            // NOT_VALORIZED, while "7" is kept.
                            pdta.RegMCV10Anni = double.TryParse(pdta.RegMCV10Anni, out d) ? pdta.RegMCV10Anni : CheckValues.NOT_VALORIZED;
                        }
                        foreach (BPCOpdta3 b in pdta.BpcoPdtaList)
                        {
                            if (!string.IsNullOrEmpty(b.Per100FEV1))
                            {
                                b.Per100FEV1 = b.Per100FEV1.Replace("â‰¥", string.Empty);
                                // After the marker is stripped, the FEV1 percentage is re-encoded
                                // by the shared outcome coder rather than tested for a number.
                                b.Per100FEV1 = FlussiUtils.CodificaEsitoAccertamento(b.Per100FEV1);
                            }
                        }

                        foreach (DiabetePDTA3 dia in pdta.DiabetePdtaList)
                        {
                            if (!string.IsNullOrEmpty(dia.RegColesteroloLDL))
                            {
                                // LDL cholesterol uses the same parse-or-NOT_VALORIZED rule as
                                // RegMCV10Anni. Glycated value, creatinine and microalbuminuria
                                // below go through the outcome coder instead.
                                dia.RegColesteroloLDL = double.TryParse(dia.RegColesteroloLDL, out d) ? dia.RegColesteroloLDL : CheckValues.NOT_VALORIZED;
                            }
                            if (!string.IsNullOrEmpty(dia.RegGlicata))
                            {
                                dia.RegGlicata = FlussiUtils.CodificaEsitoAccertamento(dia.RegGlicata);
                            }
                            if (!string.IsNullOrEmpty(dia.RegCreatinina))
                            {
                                dia.RegCreatinina = FlussiUtils.CodificaEsitoAccertamento(dia.RegCreatinina);
                            }
                            if (!string.IsNullOrEmpty(dia.RegMicroAlbuminuria))
                            {
                                dia.RegMicroAlbuminuria = FlussiUtils.CodificaEsitoAccertamento(dia.RegMicroAlbuminuria);
                            }
                        }


                        // With the flag set, only patients at privacy level Privitrattabile are
                        // kept. Without it, every patient is kept. Dictionary.Add throws if an
                        // equal patient key is already present.
                        if (includiPrivitrattabili && a.LivelloPrivacy == LivelloPrivacy.Privitrattabile)
                        {
                            dizReturn.Add(a, pdta);
                        }
                        else if (!includiPrivitrattabili)
                        {
                            dizReturn.Add(a, pdta);
                        }

                    }
                }
            }

            // Validation runs on the values as normalised above, not on the raw database text.
            CompilaDatiSupplementari(dizReturn);
        }

        /// <summary>
        /// Clears _listaAssistiti and _pdta15List, then leaves the patient selection and privacy
        /// filtering to ManagerPdta15 with the same user, flag, pickers and suffix.
        /// </summary>
        private void EstraiPdta15(Beans.User u, bool includiPrivitrattabili)
        {
            _listaAssistiti = new List<Assistito59Bis>();
            _pdta15List = new List<PDTA15>();

            ManagerPdta15 man = new ManagerPdta15(_ConnectionParams, _mwProxy);
            Dictionary<Assistito59Bis, PDTA15> dizionarioPdta15 = man.GetDizionarioPdta15(u.IdMw, includiPrivitrattabili, _dDa, _dA, _dbSuffix);

            CaricaVisitePdta15(dizionarioPdta15);
        }




        /// <summary>
        /// Mutates the caller's list: existing patients gain service rows, and patients missing
        /// from it are created and appended.
        /// </summary>
        private void CompilaListaPpip(List<Assistito59Bis> listaAssistiti, Beans.User utente)
        {
            List<string> codPrest = new List<string>();
            // Fixed service codes passed to the query. The list is used as given, repeated entry
            // included.
            codPrest.Add("93074");
            codPrest.Add("89A5");
            codPrest.Add("3314");
            codPrest.Add("93107");
            codPrest.Add("93129");
            codPrest.Add("93144");
            codPrest.Add("89A07");
            codPrest.Add("89A5");
            codPrest.Add("93151");
            codPrest.Add("93152");
            IVAQlib ixrivex = new IVAQlib(_mwProxy);

            List<PPIP> listaPpip = ixrivex.GetPdta(_dDa.Value, _dA.Value, codPrest, utente.IdMw.IdStr.esa2string());

            using (Estrazione59BisManager manager = new Estrazione59BisManager(_mwProxy, _dbSuffix))
            {
                foreach (PPIP ppip in listaPpip)
                {
                    // Rebuilds the patient id from its string form before it is used for lookup
                    // and creation.
                    ppip.IdPaziente = new IdMwPatient(ppip.IdPaziente.IdStr);

                    // Linear search that matches the stored patient code against the id's
                    // clear-text encrypted form, so each row costs a scan of the whole list.
                    Assistito59Bis a = listaAssistiti.Find(delegate (Assistito59Bis a1) { return a1.CodiceAssistito == ppip.IdPaziente.EncryptedId.IdClrStr; });

                    if (a == null)
                    {
                        a = manager.CreaAssistito(ppip.IdPaziente);
                        if (a == null)
                        {
                            // Rows whose patient cannot be created are skipped silently.
                            continue;
                        }
                        else
                        {
                            listaAssistiti.Add(a);
                        }
                    }
                    if (a.Ppips == null)
                    {
                        // The per-patient row list is created lazily on the first matching row.
                        a.Ppips = new List<PPIP>();
                    }
                    a.Ppips.Add(ppip);
                }
            }
        }
        /// <summary>
        /// Runs the same checks as CompilaDatiSupplementari, but over _listaAssistiti and each
        /// patient's PDTA property, with BPCOpdta and DiabetePDTA items.
        /// </summary>
        private void ValidaDatiEstrattiPdta3()
        {
            double d;
            foreach (Assistito59Bis assistito in _listaAssistiti)
            {
                if (assistito.PDTA != null)
                {
                    if (!string.IsNullOrEmpty(assistito.PDTA.RegMCV10Anni) && !double.TryParse(assistito.PDTA.RegMCV10Anni, out d))
                    {
                        SetErrore(assistito, Messaggi.VALORI_NUMERICI);
                    }

                    foreach (BPCOpdta bpco in assistito.PDTA.ListBPCO)
                    {
                        // An exact match with the all-zero literal marks the patient as having
                        // wrong values and appends the ICD-10 message. RegICDIXbpco must be
                        // non-null here.
                        if (bpco.RegICDIXbpco.Equals("00000000"))
                        {
                            assistito.Errore = true;
                            assistito.TipoErrore = tipoErrore.ValoriErrati;
                            // Messages accumulate: a newline is inserted only when DescErrore
                            // already holds text, so several faults produce one message per line.
                            assistito.DescErrore += (string.IsNullOrEmpty(assistito.DescErrore) ? string.Empty : Environment.NewLine) + Messaggi.ICD10_NON_ACCERTAMENTO;
                        }
                        if (!string.IsNullOrEmpty(bpco.Per100FEV1) && !double.TryParse(bpco.Per100FEV1, out d))
                        {
                            SetErrore(assistito, Messaggi.VALORI_NUMERICI);
                        }
                        if (!string.IsNullOrEmpty(bpco.RegStadioAgenas) && !double.TryParse(bpco.RegStadioAgenas, out d))
                        {
                            SetErrore(assistito, Messaggi.VALORI_NUMERICI);
                        }
                    }

                    foreach (DiabetePDTA dia in assistito.PDTA.ListDiabete)
                    {
                        if (!string.IsNullOrEmpty(dia.RegGlicata) && !double.TryParse(dia.RegGlicata, out d))
                        {
                            SetErrore(assistito, Messaggi.VALORI_NUMERICI);
                        }
                        if (!string.IsNullOrEmpty(dia.RegCreatinina) && !double.TryParse(dia.RegCreatinina, out d))
                        {
                            SetErrore(assistito, Messaggi.VALORI_NUMERICI);
                        }
                        if (!string.IsNullOrEmpty(dia.RegMicroAlbuminuria) && !double.TryParse(dia.RegMicroAlbuminuria, out d))
                        {
                            SetErrore(assistito, Messaggi.VALORI_NUMERICI);
                        }
                        if (!string.IsNullOrEmpty(dia.RegColesteroloLDL) && !double.TryParse(dia.RegColesteroloLDL, out d))
                        {
                            SetErrore(assistito, Messaggi.VALORI_NUMERICI);
                        }
                        // Holds when RegFundus consists only of repeats of the literal. For
                        // example, "0000000000000000" becomes empty after Replace. An empty
                        // non-null string also qualifies.
                        if (dia.RegFundus != null && string.IsNullOrEmpty(dia.RegFundus.Replace("00000000", string.Empty)))
                        {
                            if (dia.DataFundus != null)
                            {
                                assistito.Errore = true;
                                assistito.TipoErrore = tipoErrore.ValoriErrati;
                                assistito.DescErrore += (string.IsNullOrEmpty(assistito.DescErrore) ? string.Empty : Environment.NewLine) + Messaggi.ICD10_FUNDUS_NON_ACCERTAMENTO;
                                // Skips the text check below for this entry, so one fundus value
                                // adds the fundus message at most once.
                                continue;
                            }
                        }

                        // Lower-casing makes the substring test case-insensitive, so "Non
                        // Accertato#" also matches.
                        if (!string.IsNullOrEmpty(dia.RegFundus) && dia.RegFundus.ToLower().Contains("non accertato#"))
                        {
                            assistito.Errore = true;
                            assistito.TipoErrore = tipoErrore.ValoriErrati;
                            assistito.DescErrore += (string.IsNullOrEmpty(assistito.DescErrore) ? string.Empty : Environment.NewLine) + Messaggi.ICD10_FUNDUS_NON_ACCERTAMENTO;
                        }
                    }
                }
            }

        }

		/// <summary>
		/// Each entry is validated first and then appended to _listaAssistiti and _PDTA in
		/// dictionary order, so both lists keep matching indexes. Entries with a null PDTA are
		/// neither validated nor listed, though they remain in _DizAssistitoPdta.
		/// </summary>
		private void CompilaDatiSupplementari(Dictionary<Assistito59Bis, PDTA3> dizAssPdta)
		{
			double d;
			foreach (KeyValuePair<Assistito59Bis, PDTA3> kvp in dizAssPdta)
			{
				if (kvp.Value != null)
				{
					if (!string.IsNullOrEmpty(kvp.Value.RegMCV10Anni) && !double.TryParse(kvp.Value.RegMCV10Anni, out d))
					{
						// SetErrore receives only the message. Errors set here do not remove the
						// patient, who is still added below.
						SetErrore(kvp.Key, Messaggi.VALORI_NUMERICI);
					}

					foreach (BPCOpdta3 bpco in kvp.Value.BpcoPdtaList)
					{
						if (bpco.RegICDIXbpco.Equals("00000000"))
						{
							kvp.Key.Errore = true;
							kvp.Key.TipoErrore = tipoErrore.ValoriErrati;
							kvp.Key.DescErrore += (string.IsNullOrEmpty(kvp.Key.DescErrore) ? string.Empty : Environment.NewLine) + Messaggi.ICD10_NON_ACCERTAMENTO;
						}
						if (!string.IsNullOrEmpty(bpco.Per100FEV1) && !double.TryParse(bpco.Per100FEV1, out d))
						{
							SetErrore(kvp.Key, Messaggi.VALORI_NUMERICI);
						}
						if (!string.IsNullOrEmpty(bpco.RegStadioAgenas) && !double.TryParse(bpco.RegStadioAgenas, out d))
						{
							SetErrore(kvp.Key, Messaggi.VALORI_NUMERICI);
						}
					}

					foreach (DiabetePDTA3 dia in kvp.Value.DiabetePdtaList)
					{
						if (!string.IsNullOrEmpty(dia.RegGlicata) && !double.TryParse(dia.RegGlicata, out d))
						{
							SetErrore(kvp.Key, Messaggi.VALORI_NUMERICI);
						}
						if (!string.IsNullOrEmpty(dia.RegCreatinina) && !double.TryParse(dia.RegCreatinina, out d))
						{
							SetErrore(kvp.Key, Messaggi.VALORI_NUMERICI);
						}
						if (!string.IsNullOrEmpty(dia.RegMicroAlbuminuria) && !double.TryParse(dia.RegMicroAlbuminuria, out d))
						{
							SetErrore(kvp.Key, Messaggi.VALORI_NUMERICI);
						}
						if (!string.IsNullOrEmpty(dia.RegColesteroloLDL) && !double.TryParse(dia.RegColesteroloLDL, out d))
						{
							SetErrore(kvp.Key, Messaggi.VALORI_NUMERICI);
						}
						if (dia.RegFundus != null && string.IsNullOrEmpty(dia.RegFundus.Replace("00000000", string.Empty)))
						{
							if (dia.DataFundus != null)
							{
								kvp.Key.Errore = true;
								kvp.Key.TipoErrore = tipoErrore.ValoriErrati;
								kvp.Key.DescErrore += (string.IsNullOrEmpty(kvp.Key.DescErrore) ? string.Empty : Environment.NewLine) + Messaggi.ICD10_FUNDUS_NON_ACCERTAMENTO;
								// Moves on to the next diabetes entry once the all-zero fundus
								// fault is recorded, which avoids a duplicate message.
								continue;
							}
						}

						if (!string.IsNullOrEmpty(dia.RegFundus) && dia.RegFundus.ToLower().Contains("non accertato#"))
						{
							kvp.Key.Errore = true;
							kvp.Key.TipoErrore = tipoErrore.ValoriErrati;
							kvp.Key.DescErrore += (string.IsNullOrEmpty(kvp.Key.DescErrore) ? string.Empty : Environment.NewLine) + Messaggi.ICD10_FUNDUS_NON_ACCERTAMENTO;
						}
					}

					// These lists were reset by EstraiPdta3, so after this loop they hold exactly
					// the non-null pairs of this run.
					_listaAssistiti.Add(kvp.Key);
					_PDTA.Add(kvp.Value);
				}

			}
			// The whole dictionary is stored by reference, null-valued entries included.
			_DizAssistitoPdta = dizAssPdta;
		}
	}
}
