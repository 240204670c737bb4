/*
 * Declares a generic contract for converting one string into a T value.
 */
namespace CDA2Utils.Decoders
{
    public interface IDecoder<T>
    {
        T Decode(string stringToDecode);
    }
}
