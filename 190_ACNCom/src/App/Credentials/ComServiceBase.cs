namespace App.Credentials
{
    /// <summary>Base of the COM services of this library; ACNCom derives from it and calls none of its members.</summary>
    public abstract class ComServiceBase
    {
    }
}
