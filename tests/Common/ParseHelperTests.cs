using System.Globalization;
using System.Threading;
using Dorvodor.IQ.Common;
using Xunit;

namespace Dorvodor.Tests.Common
{
    public class ParseHelperTests
    {
        [Fact]
        public void Numbers_are_read_with_the_invariant_culture_whatever_the_device_locale()
        {
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            // Under de-DE a comma is the decimal separator, so "1,000.5" would not read as 1000.5
            // if the device culture were used.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                double d;
                decimal m;
                Assert.True(ParseHelper.TryParse("1,000.5", out d));
                Assert.Equal(1000.5, d);
                Assert.True(ParseHelper.TryParse("-2.25", out m));
                Assert.Equal(-2.25m, m);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        [Fact]
        public void Failed_out_parse_gives_zero_and_failed_ref_parse_keeps_the_default()
        {
            int i = 5;
            Assert.False(ParseHelper.TryParse("12a", out i));
            Assert.Equal(0, i);

            ushort port;
            // 70000 is above ushort's 65535, so the parse fails and gives 0.
            Assert.False(ParseHelper.TryParse("70000", out port));
            Assert.Equal(0, port);

            byte digit;
            Assert.False(ParseHelper.TryParse("Z", out digit));
            Assert.True(ParseHelper.TryParse("7", out digit));
            Assert.Equal(7, digit);

            double val = 3.5;
            // The ref overload leaves the value as it was when parsing fails, and replaces it only
            // on success.
            Assert.False(ParseHelper.TryParse("n/a", ref val));
            Assert.Equal(3.5, val);
            Assert.True(ParseHelper.TryParse("42.5", ref val));
            Assert.Equal(42.5, val);
        }
    }
}
