/*
 * Gives a COM client a single entry point, Start, that logs into Millewin with the given
 * credentials unless a user is already connected, opens the INAIL compilation form for one
 * patient, and disconnects when the form is done or fails. Log and LogDir must be set before
 * Start, because Start copies them onto the form. MillebridgeLogic wraps that same IMillewin
 * connection together with adapters built from the database parameters of the Millewin DSN. It
 * serves the forms' lookups of cities, problems, descriptions and patients, the stored supplier
 * option, and the insertion of a certificate with an attachment.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Elvetia.Millewin.Contract;
using log4net;
using Beans;
using Utility;
using Inail;
using DAO.Millewin;

namespace Inail
{
    /// <summary>
    /// ComVisible combined with ClassInterfaceType.None means COM clients reach this class only
    /// through iInailCom, under the ProgId given here.
    /// </summary>
    [ComVisible(true)]
    [ProgId("InailCom1.0")]
    [ClassInterface(ClassInterfaceType.None)]
    public class InailCom : iInailCom
    {
        /// <summary>
        /// Write-only settings supplied by the COM caller; Start passes _Log and _LogDir on to the
        /// form.
        /// </summary>
        private bool _Log;
        private bool _Debug;
        private string _LogDir;

        public InailCom()
        {
        }

        ~InailCom()
        {
        }

        public bool Log
        {
            set  
            {
                _Log = value;
            }
        }
        public bool Debug
        {
            set
            {
                _Debug = value;
            }
        }
        public string LogDir
        {
            set
            {
                _LogDir = value;
            }
        }

        public void Start(string MwUsername, string MwPassword, string patient_id)
        {
            IMillewin mille = new DAO.Millewin.Millewin();

            // InitMW runs before any connection attempt, so it is called on every Start even when
            // a user is already logged in.
            ManagerProxy.InitMW();

            // Connects only when no user is attached, and passes null as the connection
            // parameters.
            if (mille.User == null)
                mille.Connetti("Inail", string.Empty, MwUsername, MwPassword, (DBConnectionParams)null);

            using (frmCompilaINAIL f = new frmCompilaINAIL(mille))
            {
                try
                {
                    f.Log = _Log;
                    f.LogDir = _LogDir;

                    // When CreatePages returns false the dialog is never shown and Start goes
                    // straight on to disconnecting.
                    if (f.CreatePages(patient_id))
                        f.ShowDialog();
                }
                catch (Exception ex)
                {
                    // On failure the connection is closed before the exception is rethrown, so the
                    // caller is not left with an open session.
                    if(mille!=null){
                        mille.Disconnetti();
                        mille = null;
                    }
                    throw ex;
                }
            }

            // On normal exit this runs after the form is disposed, and it disconnects whether or
            // not this call made the connection.
            if(mille!=null){
                mille.Disconnetti();
                mille=null ;
            }
        }
    }

    public class MillebridgeLogic
    {
        private IMillewin mille;
        private DBConnectionParams pars;
        private MilleBridge.Adapter.Interface.IComuniAdapter<Eu.Teltaza.MilleCommons.Beans.ICity> comAdapt;
        private MilleBridge.Adapter.Interface.IDescrizioniAdapter<Beans.SOVP> descAdapt;
        private MilleBridge.Adapter.Interface.IProblemaPrescrAdapter<Beans.Problema> probAdapt;
        private MilleBridge.Adapter.Interface.IPatientAdapter<Beans.IPaziente> ppAdapter;

        public DBConnectionParams Pars
        {
            get { return pars; }
        }

        private static ILog logger = LogManager.GetLogger(typeof(MillebridgeLogic));

        /// <summary>
        /// Reads the connection parameters from the Millewin DSN once and builds every adapter on
        /// them, so all lookups share the same database settings.
        /// </summary>
        public MillebridgeLogic(IMillewin m)
        {
            mille = m;
            pars = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
            comAdapt = new MilleBridge.Adapter.ComuniAdapter(this.pars);
            descAdapt = new MilleBridge.Adapter.DescrizioniAdpater(pars);
            probAdapt = new MilleBridge.Adapter.ProblemaPrescrAdapter(this.pars);
            ppAdapter = new MilleBridge.Adapter.PazienteAdapter(pars);
        }

        public Eu.Teltaza.MilleCommons.Beans.ICity GetComuneFromIstat(string istat)
        {
            Eu.Teltaza.MilleCommons.Beans.ICity com = null;
            // Lookup errors are logged and swallowed, so callers get null both for an unknown code
            // and for a failure.
            try
            {
                com = comAdapt.GetComuneFromCodiceIstat(istat);
            }
            catch (Exception ex)
            {
                logger.Error(this, ex);
            }
            return com;
        }

        public List<Problema> GetListaProblemi(Beans.Interface.IIdMw _patientId)
        {
            return probAdapt.GetProblemiByPatient(false, _patientId.IdStr, null, false, false, true, true);
        }

        public List<SOVP> GetSOVP(Beans.Interface.IIdMw idPaziente, string idProblema)
        {
            return descAdapt.GetDescrizioniByPatient(idPaziente.IdStr, null, idProblema);
        }

        public IUser GetUser()
        {
            return mille.User;
        }

        public IPaziente GetPaziente(Beans.Interface.IIdMw idPaz)
        {
            return ppAdapter.GetPatientFromId(idPaz.IdStr);
        }

        public void SetFornitoreInail(string fornitore)
        {
            mille.SetOpzione(TipoOpzione.OP_progPostazione, "INAILfornitore", fornitore);
        }
        public string GetFornitoreInail()
        {
            return mille.GetOpzione(TipoOpzione.OP_progPostazione, "INAILfornitore");
        }

        /// <summary>
        /// Ricerca nel database il codice di un comune
        /// </summary>
        /// <param name="nome"></param>
        /// <returns></returns>
        public List<Eu.Teltaza.MilleCommons.Beans.Comune> GetComuni(string nome)
        {
            return mille.GetComuni(nome);
        }

        /// <summary>
        /// dataInizio must have a value, since .Value throws InvalidOperationException on null. It
        /// is sent both as the start date and as a nullable date, with the certificate type fixed
        /// to Infortunio_lavorativo and the format to CCPDF.
        /// </summary>
        public void InserisciCertificatoConAllegato(Beans.Interface.IIdMw _patient_id, string nomeCertificato, DateTime? dataInizio, int? giorniPrognosi)
        {
            mille.InserisciCertificatoConAllegato(_patient_id, "Infortunio_lavorativo", "CCPDF", "", nomeCertificato,
                                                    dataInizio.Value, dataInizio, giorniPrognosi, "");
        }
    }
}
