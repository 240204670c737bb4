/*
 * Value sets for follow-up type, albuminuria status and the two treatment-strategy reasons. None
 * of the classes shown uses them directly; their string fields are never converted to these enums.
 */
namespace PianiTerapeutici_Galvevia
{
    /// <summary>
    /// No explicit values, so FOLLOW_UP is 0 and RINNOVA_PRESCRIZIONE is 1.
    /// </summary>
    public enum enFollowup
    {
        FOLLOW_UP,
        RINNOVA_PRESCRIZIONE
    }

    /// <summary>
    /// Implicitly numbered from 0, so ASSENTE is also the default value of the type.
    /// </summary>
    public enum enMicroalbuminaria
    {
        ASSENTE,
        MICROALBUMINURIA,
        MACROALBUMINURIA_PROTEINURIA,
        NON_VALUTATA
    }

    public enum enMotivStratTerap
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches no member.
        /// </summary>
        MANCATI_OBIETTIVI_GLICEMICI = 1,
        PREVENZIONE_CV_SECONDARIA = 2,
        RISCHIO_CV_ELEVATO = 3,
        MALATTIA_RENALE_CRONICA = 4,
        SCOMPENSO_CARDIACO = 5,
        ALTRA_MOTIVAZIONE = 6
    }

    public enum enMotivStratTerap2
    {
        MANCATI_OBIETTIVI_GLICEMICI = 1,
        INTOLLERANZA_SGLT2i_GLP1RA = 2,
        /// <summary>
        /// Also starts at 1, but ALTRA_MOTIVAZIONE is 3 here and 6 in enMotivStratTerap, so the two
        /// enums' numbers cannot be swapped.
        /// </summary>
        ALTRA_MOTIVAZIONE = 3
    }
}
