using System.Linq;
using MIMELOR.Activation;
using Xunit;

namespace Dorvodor.Tests.Activation
{
    public class M1CodeGeneratorTests
    {
        [Fact]
        public void GeneratePin_gives_six_digits_and_keeps_leading_zeros()
        {
            // If pins are uniform, about 30 of 300 start with 0, and repeats among a million
            // values stay far under ten.
            var pins = Enumerable.Range(0, 300).Select(_ => M1CodeGenerator.GeneratePin()).ToList();
            Assert.All(pins, p => Assert.Matches("^[0-9]{6}$", p));
            Assert.Contains(pins, p => p[0] == '0');
            Assert.True(pins.Distinct().Count() > 290);
        }
    }
}
