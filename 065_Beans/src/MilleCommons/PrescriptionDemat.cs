namespace Eu.Teltaza.MilleCommons.Beans
{
    /// <summary>
    /// The data a demat plug-in receives (IDemat.Main) and what it answers. Only the types are here,
    /// as IDemat names them; their members (Actors, PrescriptionMetadata, PrescriptionData,
    /// ResponseMetadata, SessionParameters...) come with the rest of the demat data classes.
    /// </summary>
    public partial class PrescriptionDemat
    {
    }

    public partial class PrescriptionResponse
    {
    }
}
