/*
 * Checks that ValidateLicenseKey rejects a key one digit short of four groups of four, and a
 * full-length key it refuses.
 */
using AdvancedLogsMarge.General;
using Xunit;

namespace AdvancedLogsMerge.Tests
{
    public class LicenseTests
    {
        [Fact]
        public void ValidateLicenseKeyRefusesAWrongLengthAndAWrongCheckDigit()
        {
            var license = new LicenseObj();

            Assert.False(license.ValidateLicenseKey("1000-0000-0000-000"));
            Assert.False(license.ValidateLicenseKey("1000-0000-0000-0000"));
        }
    }
}
