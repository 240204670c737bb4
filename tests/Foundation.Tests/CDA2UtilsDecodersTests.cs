using CDA2Utils.Decoders.XCN;
using CDA2Utils.Decoders.XON;
using Xunit;

namespace Foundation.Tests
{
    public class CDA2UtilsDecodersTests
    {
        [Fact]
        public void XcnDecoderReadsIdentifierNamesAndAssigningAuthority()
        {
            var xcn = new XCNDecoder(new XCNBasicInfoDecoder())
                .Decode("RSSMRA80A01H501U^Rossi&Van^Mario^Anna^^Dott.^MD^^2.16.840.1.113883.2.9.4.3.2&\"2.16.840\"&ISO");

            Assert.Equal("RSSMRA80A01H501U", xcn.PersonIdentifier);
            Assert.Equal("Rossi", xcn.FamilyName);
            Assert.Equal("Mario", xcn.GivenName);
            Assert.Equal("Anna", xcn.OtherName);
            Assert.Equal("Dott.", xcn.Prefix);
            Assert.Equal("MD", xcn.Degree);
            Assert.Equal("2.16.840.1.113883.2.9.4.3.2", xcn.AssigningAuthority.NamespaceID);
            Assert.Equal("2.16.840", xcn.AssigningAuthority.UniversalID);
            Assert.Equal("ISO", xcn.AssigningAuthority.UniversalIDType);
        }

        [Fact]
        public void XonDecoderReadsAllTenComponents()
        {
            var xon = new XONDecoder().Decode("\"ASL Roma 1\"^L^^^^MEF&2.16.840&ISO^XX^^^120201");

            Assert.Equal("ASL Roma 1", xon.OrganizationName);
            Assert.Equal("L", xon.OrganizationNameTypeCode);
            Assert.Equal("MEF", xon.AssigningAuthority.NamespaceID);
            Assert.Equal("XX", xon.IdentifierTypeCode);
            Assert.Equal("120201", xon.OrganizationIdentifier);
        }

        [Fact]
        public void MissingComponentsStopFillingAndLeaveTheRestNull()
        {
            var xon = new XONDecoder().Decode("ACME^L^^^^MEF");
            Assert.Equal("MEF", xon.AssigningAuthority.NamespaceID);
            Assert.Null(xon.AssigningAuthority.UniversalID);
            Assert.Null(xon.IdentifierTypeCode);

            var xcn = new XCNBasicInfoDecoder().Decode("RSSMRA80A01H501U^Rossi");
            Assert.Equal("Rossi", xcn.FamilyName);
            Assert.Null(xcn.GivenName);
        }
    }
}
