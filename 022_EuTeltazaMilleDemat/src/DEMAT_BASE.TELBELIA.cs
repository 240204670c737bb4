namespace Eu.Teltaza.MilleDemat
{
    /// <summary>The members the TELBELIA gate (181, DEMAT_TELBELIA.dll) takes from the base, with the older base's defaults (153).</summary>
    public abstract partial class DEMAT_BASE
    {
        /// <summary>The host's prescription as the client handed it over.</summary>
        protected string xmlMwPrescriptionPre => xmlMwPrescription;

        protected virtual string SendDematPrescriptionOkMessage => "Prescrizione dematerializzata inviata con successo";

        protected virtual string TipoServizioAccoglienza => "Regionale/Centrale";

        protected virtual string GetNomeServer() => "ASL";
    }
}
