/*
 * Runs one sanity check on a reachable loopback address and a name that cannot resolve. It checks
 * that results come back in input order and only the bad host fails, so one pass in two scores 50.
 */
using System.Collections;
using StreamGuard1.model.network;
using StreamGuard1.service;
using Xunit;

namespace StreamGuard1.Tests
{
    public class PingServiceTests
    {
        [Fact]
        public void AnUnknownHostFailsAloneAndHalvesTheScore()
        {
            PingService pingService = new PingService();

            ArrayList results = pingService.doSanityCheck(new ArrayList { "127.0.0.1", "no-such-host.invalid" });

            SanityCheck local = (SanityCheck)results[0];
            Assert.True(local.Pass);
            // The passing host is expected to carry four ping replies.
            Assert.Equal(4, ((PingTimeResult)local.SanityCheckResult).PingResults.Count);
            Assert.False(((SanityCheck)results[1]).Pass);
            Assert.Equal(50d, pingService.getScore(results));
        }
    }
}
