/*
 * Puts each kind of bad license in a temp file, or removes the file, and expects
 * Program.isLicensed to refuse it.
 */
using System;
using System.IO;
using Xunit;

namespace StreamGuard1.Tests
{
    public class LicenseTests
    {
        /// <summary>
        /// Start and expire times are written as DateTime tick counts, so each case can place the
        /// validity window relative to now.
        /// </summary>
        private static string license(DateTime start, DateTime expire)
        {
            return "<license><name>n</name><company>c</company><serial>s</serial><email>e@example.com</email><sourceIp>127.0.0.1</sourceIp>"
                + "<licenseType>EVALUATION</licenseType><licenseCount>1</licenseCount>"
                + "<startTime>" + start.Ticks + "</startTime><expireTime>" + expire.Ticks + "</expireTime></license>";
        }

        [Theory]
        [InlineData("expired")]
        [InlineData("not yet started")]
        [InlineData("malformed")]
        [InlineData("missing")]
        public void TheGateRefusesLicensesThatDoNotPass(string kind)
        {
            // GetTempFileName creates an empty file; the missing case deletes it so the check
            // finds no file at all.
            string file = Path.GetTempFileName();
            switch (kind)
            {
                case "expired":
                    File.WriteAllText(file, license(DateTime.Now.AddYears(-2), DateTime.Now.AddYears(-1)));
                    break;
                case "not yet started":
                    File.WriteAllText(file, license(DateTime.Now.AddYears(1), DateTime.Now.AddYears(2)));
                    break;
                case "malformed":
                    // The root element is never closed and startTime is not a number, so the
                    // document is not valid XML.
                    File.WriteAllText(file, "<license><name>n</name><startTime>soon</startTime>");
                    break;
                case "missing":
                    File.Delete(file);
                    break;
            }

            Assert.False(Program.isLicensed(file));
        }
    }
}
