/*
 * Defines the base repository that FhirService hands replies to. It keeps the database storage,
 * the practitioner loaded at construction and a shared JsonReference. Subclasses supply data
 * loading, the stored reference state and the handling of Bundle and OperationOutcome replies. The
 * virtual lookups return null unless overridden.
 */
using Beans;
using Beans.Interface;
using Hl7.Fhir.Model;
using MilleBridge;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using System.Collections.Generic;
using Utility;

namespace Elvetia.Selrivo
{
    public abstract class IDataRepository
    {
        /// <summary>
        /// Field initializers run before the constructor body, so these parameters exist when
        /// storage and the user adapter are built from them.
        /// </summary>
        internal DBConnectionParams _connectionParams = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
        protected IUser Practitioner { get; private set; }
        public MilleDbStorage storage;
        /// <summary>
        /// Shared reference state that subclasses fill or replace and then hand to SetReferences.
        /// </summary>
        protected JsonReference references = new JsonReference();

        public IDataRepository(IIdMw practitionerId)
        {
            storage = new MilleDbStorage(_connectionParams);
            IUserAdapter<IUser> ua = new UserAdapter(_connectionParams);

            // Practitioner has no value yet on a new instance, so the user is fetched by
            // practitionerId.IdStr; a null practitionerId throws here.
            if (Practitioner == null || Practitioner.IdMw != practitionerId)
            {
                Practitioner = ua.GetUserFromId(practitionerId.IdStr);
            }
        }
        public virtual IPaziente GetPatient(IIdMw patientId)
        {
            return null;
        }
        public virtual IPaziente GetPatient(string codiceFiscale)
        {
            return null;
        }
        public IUser GetPractitioner()
        {
            return Practitioner;
        }
        public virtual List<System.Tuple<string, string>> GetAntigeni(Vaccino vac)
        {
            return null;
        }
        public virtual System.Tuple<string, string> GetCategoriaRischio(Vaccino vac, System.Tuple<string, string> categoria)
        {
            return null;
        }
        public virtual List<System.Tuple<string, string>> GetAntigeniFromVaccinoIdMw(string vaccinoIdMw)
        {
            return null;
        }
        public virtual System.Tuple<string, string> GetProblemaRicovero(IIdMw idPaziente, Accertamento ric)
        {
            return null;
        }
        public abstract bool SetReferences(IIdMw patientId, JsonReference data);
        public abstract JsonReference GetReferences(string firstDayOfMonth, IIdMw patientId = null);
        public abstract List<IIdMw> LoadData(IIdMw patientId, System.DateTime dataInizio, System.DateTime dataFine);
        public abstract List<Impegnativa> GetImpegnativeRicovero(Accertamento ric);
        public abstract object GetData(myDataTypes dataType);
        /// <summary>
        /// Called by FhirService with a null patient and service from InviaPattiAziendali, and with
        /// the patient, SAML token and itself from SendBundleAndStoreId.
        /// </summary>
        public abstract void ProcessBundleResponse(Bundle request, Bundle response, IIdMw patientId, string dataInizio, string saml, FhirService service);
        public abstract void ProcessErrorResponse(OperationOutcome response, IIdMw patientId, string dataInizio);
        public abstract void ProcessOperationOutcomeResponse(OperationOutcome response, IIdMw patientId, string dataInizio);
        public abstract void SetError(string error, IIdMw patientId, string dataInizio);
        public abstract void SetWarning(string warning, IIdMw patientId, string dataInizio);
    }

}
