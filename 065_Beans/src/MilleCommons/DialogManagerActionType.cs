namespace Eu.Teltaza.MilleCommons.Beans
{
    /// <summary>The doctor's answer on a demat dialog (206 DEMAT_utility, 162 NorvatecFrameworkBLEngine).</summary>
    public enum DialogManagerActionType
    {
        Cancel,
        Print,
        JustContinue,
        ModifyConfig
    }
}
