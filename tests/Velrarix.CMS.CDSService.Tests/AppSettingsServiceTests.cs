/*
 * Tests how AppSettingsService.GetAdditionalTimeRequiredFromConfig reads AdditionalTimeRequired.
 * Each test builds configuration from in-memory JSON and captures what the call writes to
 * Console.Error. Values from 1 to 300 come back unchanged with no warning. Values that are out of
 * range, missing or not numbers fall back to 150, and the warnings are checked by substring.
 */
using System;
using System.IO;
using System.Text;
using Microsoft.Extensions.Configuration;
using Velrarix.CMS.CDSService;
using Xunit;

namespace Velrarix.CMS.CDSService.Tests
{
    public class AppSettingsServiceTests
    {
        /// <summary>
        /// These fragments are matched with Contains, so a change to the service's warning wording
        /// breaks these tests.
        /// </summary>
        private const string OutOfRange = "was outside of the valid range (1-300)";
        private const string NotRead = "could not be read";
        private const string Defaulted = "is being defaulted to '150'";

        /// <summary>
        /// Reads AdditionalTimeRequired from the given appsettings.json text, as the example does,
        /// and returns the value with the warnings written.
        /// </summary>
        private static (int Value, string Warnings) Read(string json)
        {
            IConfiguration configuration = new ConfigurationBuilder()
                .AddJsonStream(new MemoryStream(Encoding.UTF8.GetBytes(json)))
                .Build();
            var warnings = new StringWriter();
            // Console.Error is shared by the whole process, so the old writer is kept and put back
            // in finally, even if the call throws.
            TextWriter error = Console.Error;
            Console.SetError(warnings);
            try
            {
                // The captured text is read only after the call has finished and before the writer
                // is restored.
                return (new AppSettingsService(configuration).GetAdditionalTimeRequiredFromConfig(), warnings.ToString());
            }
            finally
            {
                Console.SetError(error);
            }
        }

        [Fact]
        public void ConfiguredValueIsReturnedWithoutWarning()
        {
            var (value, warnings) = Read("""{ "AppSettings": { "AdditionalTimeRequired": 42 } }""");

            Assert.Equal(42, value);
            Assert.Empty(warnings);
        }

        [Theory]
        [InlineData("\"AdditionalTimeRequired\": 1", 1)]
        [InlineData("\"AdditionalTimeRequired\": 300", 300)]
        [InlineData("\"AdditionalTimeRequired\": 0", 150)]
        [InlineData("\"AdditionalTimeRequired\": 301", 150)]
        [InlineData("", 150)]
        public void BoundsAreInclusiveAndOutsideThemOrMissingTheDefaultIsUsed(string setting, int expected)
        {
            var (value, warnings) = Read("{ \"AppSettings\": { " + setting + " } }");

            Assert.Equal(expected, value);
            // expected == 150 means the default was used. Cases 1 and 300 must lack the warning
            // pair, and 0, 301 and the missing key must have both parts.
            Assert.Equal(expected == 150, warnings.Contains(OutOfRange) && warnings.Contains(Defaulted));
        }

        [Fact]
        public void ValueThatIsNotANumberIsReportedUnreadableAndDefaulted()
        {
            var (value, warnings) = Read("""{ "AppSettings": { "AdditionalTimeRequired": "abc" } }""");

            Assert.Equal(150, value);
            Assert.Contains(NotRead, warnings);
            // Text that can't be read as a number gives the unreadable message instead of the
            // range message, and is still defaulted.
            Assert.DoesNotContain(OutOfRange, warnings);
            Assert.Contains(Defaulted, warnings);
        }
    }
}
