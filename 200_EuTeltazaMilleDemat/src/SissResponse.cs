namespace Eu.Teltaza.MilleDemat
{
    /// <summary>
    /// Outcome of a SISS reply in the terms DEMAT_NORNEZA switches on. The readers of the reply
    /// are 072's Utility.SissResponse / Utility.SissResponseBianche, which name the outcomes by
    /// what the host prints: a reminder (with or without warnings) is a prescription the service
    /// took; a red one only had an identifier assigned and has to be printed; a downgraded red one
    /// came back with warnings.
    /// </summary>
    public enum sissPrescriptionType
    {
        ok,
        okWithPrint,
        allert,
        unknown,
        error
    }

    /// <summary>The SISS reply to a prescription with an NRE (072's reader under the gate's terms).</summary>
    public class SissResponse : global::Utility.SissResponse
    {
        public SissResponse(string xmlResponse, string servizio) : base(xmlResponse, servizio) { }

        public new sissPrescriptionType PrescriptionType()
        {
            switch (base.PrescriptionType())
            {
                case global::Utility.sissPrescriptionType.Promemoria:
                case global::Utility.sissPrescriptionType.PromemoriaConWarning:
                    return sissPrescriptionType.ok;
                case global::Utility.sissPrescriptionType.Rossa:
                    return sissPrescriptionType.okWithPrint;
                case global::Utility.sissPrescriptionType.RossaDowngrade:
                    return sissPrescriptionType.allert;
                case global::Utility.sissPrescriptionType.Errore:
                    return sissPrescriptionType.error;
                default:
                    return sissPrescriptionType.unknown;
            }
        }
    }

    /// <summary>The SISS reply to a white (non-SSN) prescription, whose number is the NRBE.</summary>
    public class SissResponseBianche : global::Utility.SissResponseBianche
    {
        public SissResponseBianche(string xmlResponse, string servizio) : base(xmlResponse, servizio) { }

        public string nrbe => PrescriptionNumber;

        public new sissPrescriptionType PrescriptionType()
        {
            switch (base.PrescriptionType())
            {
                case global::Utility.sissPrescriptionType.Promemoria:
                case global::Utility.sissPrescriptionType.PromemoriaConWarning:
                    return sissPrescriptionType.ok;
                case global::Utility.sissPrescriptionType.Errore:
                    return sissPrescriptionType.error;
                default:
                    return sissPrescriptionType.unknown;
            }
        }
    }
}
