/*
 * Splits input on '^' and copies components 0 to 6 and 8 into an XCNData; the first missing
 * component ends filling quietly, leaving later fields null.
 */
using CDA2Utils.Decoders.XCN.Entities;
using System;

namespace CDA2Utils.Decoders.XCN
{
    public class XCNBasicInfoDecoder : AbstractDecoder<XCNData>
    {
        public override XCNData Decode(string stringToDecode)
        {
            XCNData xcn = new XCNData();
            // Split is outside the try, so null input throws to the caller.
            string[] parts = stringToDecode.Split('^');
            try
            {
                xcn.PersonIdentifier = GetString(parts[0]);
                xcn.FamilyName = GetFamilyName(parts[1]);
                xcn.GivenName = GetString(parts[2]);
                xcn.OtherName = GetString(parts[3]);
                xcn.Suffix = GetString(parts[4]);
                xcn.Prefix = GetString(parts[5]);
                xcn.Degree = GetString(parts[6]);
                xcn.AssigningAuthority = GetHierarchicDesignator(parts[8]);
            }
            catch (Exception)
            {
            }
            return xcn;
        }
    }
}
