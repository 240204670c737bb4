/*
 * Keeps per-patient data as text attachments in the database through AllegatiAdapter. A
 * DataStorage object is stored as JSON under attachment id "pcs", page 0. A plain exchange string
 * with a note is stored under id "pai0042". Get reads the "pcs" attachment and, when it is missing
 * or cannot be deserialized, creates and saves a default record using the patient's fiscal code.
 * Every method catches all exceptions and returns null or false in place of a result.
 */
using Beans;
using Beans.Interface;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using System;
using System.Collections.Generic;
using Utility;

namespace Dao.PCS
{
    public class DataStorage
    {
        public Boolean IsEnlisted { get; set; }
        public Boolean IsInRegistry { get; set; }
        [Obsolete]
        public Boolean IsSubscribed { get; set; }
        public Boolean IsPatientInfoSent { get; set; }
        public String AppointmentId { get; set; }
        public String ContextID { get; set; }
        public String CarePlanID { get; set; }
        public String CodiceFiscalePaziente { get; set; }
        public String PatientId { get; set; }
        public String ExternalData { get; set; }

        /// <summary>
        /// Returns the stored object or a freshly saved default. It returns null only if an
        /// exception occurs before a record is built, for example in the patient lookup.
        /// </summary>
        public static DataStorage Get(IIdMw patientId, IIdMw pratictionerId, DBConnectionParams _connectionParams)
        {
            DataStorage objToReturn = null;
            try
            {
                IAllegatiAdapter<Allegato> allegAdp = new AllegatiAdapter(_connectionParams);
                Allegato allegato = allegAdp.GetAllegatoByID(patientId.IdStr, "pcs", 0, TipoAllegato.testo);

                if (allegato != null)
                {
                    try
                    {
                        // Unparseable JSON is swallowed, so it is handled like a missing
                        // attachment and replaced by a default record.
                        objToReturn = Newtonsoft.Json.JsonConvert.DeserializeObject<DataStorage>(allegato.Testo);
                    }
                    catch(Exception ex)
                    { }
                }

                if (objToReturn == null)
                {
                    //nessun allegato pcs trovato. Procedo allo storage dei dati di default sull allegato interno
                    IPatientAdapter<IPaziente> patAdp = new PazienteAdapter(_connectionParams);
                    IPaziente paziente = patAdp.GetPatientFromId(patientId.IdStr);
                    // The default says not enlisted and not in the registry, and carries only the
                    // patient's fiscal code. The result of Set is ignored, so Get returns this
                    // object even if saving failed.
                    objToReturn = new DataStorage { IsEnlisted = false, IsInRegistry = false, IsSubscribed = false, CodiceFiscalePaziente = paziente.CodiceFiscale };
                    Set(patientId, pratictionerId, objToReturn, _connectionParams);
                }
            }
            catch (Exception ex)
            { }

            return objToReturn;
        }

        /// <summary>
        /// Serializes the whole object into a single "pcs" attachment on page 0, with both
        /// timestamps set to now. It returns the result of Store, or false on any exception.
        /// </summary>
        public static Boolean Set(IIdMw patientId, IIdMw pratictionerId, DataStorage data, DBConnectionParams _connectionParams)
        {
            Boolean b = false;
            try
            {
                IAllegatiAdapter<Allegato> allegAdp = new AllegatiAdapter(_connectionParams);
                List<Allegato> lAllegati = new List<Allegato>
                    {   new Allegato()
                            { IdPazienteMw = patientId, IdMedico = pratictionerId,
                            Id = "pcs",
                            Testo = Newtonsoft.Json.JsonConvert.SerializeObject(data),
                            DataInserimento = DateTime.Now,
                            DataAggiornamento = DateTime.Now,
                            Tipo = TipoAllegato.testo,
                            Pagina = 0, Riferimento = "paziente"
                            }
                    };

                b = allegAdp.Store(lAllegati, false);
            }
            catch(Exception ex)
            { }

            return b;
        }

        /// <summary>
        /// Same attachment shape as Set, but the text is stored as given, with no JSON, and the
        /// note goes into Annotazione.
        /// </summary>
        public static Boolean SetMillewinExchangeData(IIdMw patientId, IIdMw pratictionerId, String data, String note, DBConnectionParams _connectionParams)
        {
            Boolean b = false;
            try
            {
                IAllegatiAdapter<Allegato> allegAdp = new AllegatiAdapter(_connectionParams);
                List<Allegato> lAllegati = new List<Allegato>
                    {   new Allegato()
                            { IdPazienteMw = patientId, IdMedico = pratictionerId,
                            Id = "pai0042",
                            Testo = data, Annotazione = note,
                            DataInserimento = DateTime.Now,
                            DataAggiornamento = DateTime.Now,
                            Tipo = TipoAllegato.testo,
                            Pagina = 0, Riferimento = "paziente"
                            }
                    };

                b = allegAdp.Store(lAllegati, false);
            }
            catch (Exception ex)
            { }

            return b;
        }

        /// <summary>
        /// Returns the raw text of the "pai0042" attachment, or null if there is none or the read
        /// fails. The practitioner id is not used in the lookup.
        /// </summary>
        public static String GetMillewinExchangeData(IIdMw patientId, IIdMw pratictionerId, DBConnectionParams _connectionParams)
        {
            String b = null;
            try
            {
                IAllegatiAdapter<Allegato> allegAdp = new AllegatiAdapter(_connectionParams);
                Allegato allegato = allegAdp.GetAllegatoByID(patientId.IdStr, "pai0042", 0, TipoAllegato.testo);

                if (allegato != null)
                {
                    b = allegato.Testo;
                }
            }
            catch (Exception ex)
            { }

            return b;
        }
    }
}
