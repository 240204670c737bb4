namespace Eu.Teltaza.MilleDemat.DematData
{
    /// <summary>
    /// The prescription kinds of the TORLATIX gate (the namespace its file imports), as its twin in
    /// 016 (Elvetia.NORVATEC.Gate.DematSirpePrescriptionType) numbers them.
    /// </summary>
    public enum DematSirpePrescriptionType
    {
        DPCM_23_03_2008 = 0,
        DM_02_11_2011 = 1,
        DM_02_11_2011_FORZATA = 2
    }
}
