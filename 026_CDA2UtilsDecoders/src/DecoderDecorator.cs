/*
 * Wraps another decoder and forwards each Decode call to it unchanged; a null inner decoder fails
 * only when Decode runs.
 */
namespace CDA2Utils.Decoders
{
    public abstract class DecoderDecorator<T> : AbstractDecoder<T>
    {
        private readonly IDecoder<T> decoder;

        public DecoderDecorator(IDecoder<T> decoder)
        {
            this.decoder = decoder;
        }

        public override T Decode(string stringToDecode)
        {
            return decoder.Decode(stringToDecode);
        }
    }
}
