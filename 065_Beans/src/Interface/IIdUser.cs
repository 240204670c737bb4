/*
 * Contract pairing an identifier's plain text with its hex form.
 */
namespace Beans.Interface
{
    public interface IIdUser
    {
        string IdEsa { get; set; }
        string IdStr { get; set; }
    }
}
