namespace Eu.Teltaza.MilleCommons.Utility
{
    /// <summary>
    /// Outcome of a SISS reply in the terms DEMAT_NORNEZA switches on, in the order of 072's
    /// Utility.sissPrescriptionType: a reminder is accepted (with warnings: with errors), a red one
    /// that only got an identifier is occluded (downgraded: for a missing send date), an error is
    /// rejected.
    /// </summary>
    public enum sissPrescriptionType
    {
        Accepted,
        AcceptedWithError,
        AcceptedButOccluded,
        OcclusaPerDataInvioMancante,
        Rejected
    }

    /// <summary>The SISS reply to a red prescription (072's reader under the gate's terms).</summary>
    public class SissResponse : global::Utility.SissResponse
    {
        public SissResponse(string xmlResponse, string servizio) : base(xmlResponse, servizio) { }

        public new sissPrescriptionType PrescriptionType() => (sissPrescriptionType)base.PrescriptionType();
    }

    /// <summary>The SISS reply to a white (non-SSN) prescription, whose number is the NRBE.</summary>
    public class SissResponseBianche : global::Utility.SissResponseBianche
    {
        public SissResponseBianche(string xmlResponse, string servizio) : base(xmlResponse, servizio) { }

        public string nrbe => PrescriptionNumber;

        public new sissPrescriptionType PrescriptionType() => (sissPrescriptionType)base.PrescriptionType();
    }
}
