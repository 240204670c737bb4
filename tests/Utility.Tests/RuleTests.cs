using System;
using Xunit;

namespace Utility.Tests
{
    public class RuleTests
    {
        [Fact]
        public void SyncroExecuteRetriesUntilTheCallSucceeds()
        {
            int calls = 0;
            string r = PollyHelper.SyncroExecute<string, InvalidOperationException>(() => ++calls < 3 ? throw new InvalidOperationException("no") : "ok", 3, 1, out var last);
            Assert.Equal("ok", r);
            Assert.Equal(3, calls);
            Assert.Null(last);

            r = PollyHelper.SyncroExecute<string, InvalidOperationException>(() => throw new InvalidOperationException("always"), 2, 1, out last);
            Assert.Null(r);
            Assert.Equal("always", last.Message);

            // A failing call of a value type is a failure too, and an exception the policy does not handle keeps its type.
            Assert.Equal(0, PollyHelper.SyncroExecute<int, InvalidOperationException>(() => throw new InvalidOperationException("int"), 1, 1, out last));
            Assert.Equal("int", last.Message);
            Assert.Throws<FormatException>(() => PollyHelper.SyncroExecute<string, InvalidOperationException>(() => throw new FormatException(), 1, 1, out last));
        }

        [Fact]
        public void HostProgramYesNoValues()
        {
            Assert.True(GenericUtils.StrToYesNo("S", false));
            Assert.False(GenericUtils.StrToYesNo("N", true));
            Assert.True(GenericUtils.StrToYesNo("", true));
            Assert.Equal("N", GenericUtils.YesNoToStr(false));
        }

        [Fact]
        public void IdsAreConvertedToHexOnlyWhenNotAlreadyHex()
        {
            Assert.Equal("414243", GenericUtils.ConvertToHex("ABC"));
            Assert.Equal("ABC", GenericUtils.esa2string("414243"));
            Assert.Equal("41424344454647", Tools.ConvertToHexIfNeeded("ABCDEFG", 7));
            Assert.Equal("41424344454647", Tools.ConvertToHexIfNeeded("41424344454647", 7));
        }

        [Fact]
        public void FiscalCodeCheckCharacter()
        {
            Assert.True(CodiceFiscaleUtils.Check("RSSMRA85T10A562S"));
            Assert.False(CodiceFiscaleUtils.Check("RSSMRA85T10A562T"));
            Assert.True(CodiceFiscaleUtils.Check("12345678903"));
        }

        [Fact]
        public void MinsanBase32RoundTrips()
        {
            Assert.Equal("000000012", GenericUtils.Base32ToMinsan(GenericUtils.MinsanToBase32(12)));
            Assert.Equal("008KBW", GenericUtils.MinsanToBase32(279900));
        }

        [Fact]
        public void SqlLiteralsDoubleTheirQuotes()
        {
            Assert.Equal("'l''uno'", GenericUtils.FsSql("l'uno"));
            Assert.Equal("NULL", GenericUtils.FsSql(null));
        }
    }
}
