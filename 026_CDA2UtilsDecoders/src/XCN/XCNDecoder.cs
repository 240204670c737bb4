/*
 * Decorator over XCNBasicInfoDecoder whose Decode only forwards; the new method hides the base
 * one, with the same result either way.
 */
using CDA2Utils.Decoders.XCN.Entities;

namespace CDA2Utils.Decoders.XCN
{
    public class XCNDecoder : DecoderDecorator<XCNData>
    {
        public XCNDecoder(XCNBasicInfoDecoder xcnDecoder) : base(xcnDecoder)
        {

        }

        public new XCNData Decode(string stringToDecode)
        {
            return base.Decode(stringToDecode);
        }
    }
}
