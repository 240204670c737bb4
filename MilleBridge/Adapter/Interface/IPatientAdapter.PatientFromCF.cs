namespace MilleBridge.Adapter.Interface
{
    public partial interface IPatientAdapter<T>
    {
        T GetPatientFromCF(string idUser, string codiceFiscale, bool anyPractitioner, ref string error);
    }
}
