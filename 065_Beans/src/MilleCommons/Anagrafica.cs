namespace Eu.Teltaza.MilleCommons.Beans
{
    // The older names of the address, municipality and ASL beans. Each is the Beans type of the
    // same model under its former namespace, joined to it by inheritance, so an object made under
    // either name goes wherever the other is expected.

    /// <summary>Municipality: Beans.IComune under its older name.</summary>
    public interface ICity : global::Beans.IComune
    {
    }

    /// <summary>Municipality: Beans.Comune under its older name.</summary>
    public class Comune : global::Beans.Comune, ICity
    {
    }

    /// <summary>Address: Beans.IIndirizzo under its older name.</summary>
    public interface IAddress : global::Beans.IIndirizzo
    {
    }

    /// <summary>Address: Beans.Indirizzo under its older name.</summary>
    public class Indirizzo : global::Beans.Indirizzo
    {
    }

    /// <summary>ASL: Beans.Beans.Asl under its older name.</summary>
    public class Asl : global::Beans.Beans.Asl
    {
    }
}
