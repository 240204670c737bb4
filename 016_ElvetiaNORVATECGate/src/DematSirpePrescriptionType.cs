/*
 * Defines DematSirpePrescriptionType as three fixed options with explicit integer codes 0, 1 and
 * 2.
 */
namespace Elvetia.NORVATEC.Gate
{
    public enum DematSirpePrescriptionType
    {
        DPCM_23_03_2008 = 0,
        DM_02_11_2011 = 1,
        DM_02_11_2011_FORZATA = 2
    }
}
