using SyncMLContract;

namespace MilleBridge
{
    /// <summary>Vaccinations import (024 ImportVacciniObdalin).</summary>
    public partial class MilleDbStorage
    {
        /// <summary>After a write to the patient's chart: a patient with no sync token gets a new one (origin "E", type Paziente), so the sync takes the patient up.</summary>
        public void CheckGettone(string codice)
        {
            if (Scalar("SELECT 1 FROM gettoni WHERE gettone_id = @c AND tipo = @t", P("c", codice), P("t", TipoGettone.Paziente.ToString())) == null)
                SaveBeans(GetNewToken(codice, "E", TipoGettone.Paziente));
        }
    }
}
