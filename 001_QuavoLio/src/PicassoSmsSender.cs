/*
 * Reads five prescription-related values from a configuration dictionary into private fields; the
 * proxy passed to SetProxy is ignored.
 */
using global::QuavoLio;
using System.Collections.Generic;
using System.Net;

internal partial class PicassoSmsSender : ISms
{
    private string patientId;
    private string practitionerId;
    private string prescriptionDate;
    private string prescriptionDescription;
    private string prescriptionContent;

    public void Init(Dictionary<string, string> c)
    {
        // The dictionary indexer throws KeyNotFoundException on a missing key, leaving fields
        // assigned before it already set and later ones unset.
        this.patientId = (string) c[ConstantLookup.GetString(0x0146)];
        this.practitionerId = (string) c[ConstantLookup.GetString(0x016C)];
        this.prescriptionDate = (string) c[ConstantLookup.GetString(0x019C)];
        this.prescriptionDescription = (string) c[ConstantLookup.GetString(0x01C0)];
        this.prescriptionContent = (string) c[ConstantLookup.GetString(0x01F2)];
    }

    public void SetProxy(WebProxy c)
    {
    }
}
