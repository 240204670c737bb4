namespace MilleBridge
{
    // The vaccine lookups by a drug's AIC code (097 Jalvebex.FSE). The two text
    // arguments reach these methods encoded by the caller (its own hex helper) and are not read here.
    public partial class MilleDbStorage
    {
        /// <summary>The vaccine association of the AIC: vaccini first, else the brand table; "" when neither has it.</summary>
        public string GetAssociazioneVaccinale(string codiceAic, string progetto, string marcatore) =>
            Scalar("SELECT COALESCE((SELECT priorityid FROM vaccini WHERE codiceaic = @a LIMIT 1), (SELECT assvaccinalemw FROM marcheassvaccinale WHERE assvacfarmaco = @a LIMIT 1), '')", P("a", codiceAic ?? string.Empty)) as string ?? string.Empty;

        /// <summary>The product name of the AIC (farmaci.nome by MINSAN code); "" when unknown.</summary>
        public string GetNomeCommercialeVaccino(string codiceAic, string progetto, string marcatore) =>
            Scalar("SELECT nome FROM farmaci WHERE minsan = @a", P("a", codiceAic ?? string.Empty)) as string ?? string.Empty;
    }
}
