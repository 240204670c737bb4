/*
 * Splits input on '^' and copies components 0 to 9 into an XONData in order; extra components are
 * ignored.
 */
using CDA2Utils.Decoders.XON.Entities;
using System;

namespace CDA2Utils.Decoders.XON
{
    public class XONDecoder : AbstractDecoder<XONData>
    {
        public override XONData Decode(string stringToDecode)
        {
            XONData xon = new XONData();
            // A null input throws here, outside the try.
            string[] parts = stringToDecode.Split('^');
            // Out-of-range indexes are caught, so A^B fills only OrganizationName A and
            // OrganizationNameTypeCode B and leaves the rest null.
            try
            {
                xon.OrganizationName = GetString(parts[0]);
                xon.OrganizationNameTypeCode = GetString(parts[1]);
                xon.IdNumber = GetString(parts[2]);
                xon.IdentifierCheckDigit = GetString(parts[3]);
                xon.CheckDigitScheme = GetString(parts[4]);
                xon.AssigningAuthority = GetHierarchicDesignator(parts[5]);
                xon.IdentifierTypeCode = GetString(parts[6]);
                xon.AssigningFacility = GetHierarchicDesignator(parts[7]);
                xon.NameRepresentationCode = GetString(parts[8]);
                xon.OrganizationIdentifier = GetString(parts[9]);
            }
            catch (Exception)
            {
            }
            return xon;
        }
    }
}
