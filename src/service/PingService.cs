using System;
using System.Collections;
using System.Net;
using StreamGuard1.model.network;
using StreamGuard1.service.util;


namespace StreamGuard1.service
{
    /// <summary>
    /// PingService
    /// 
    /// This service makes sure basic ping(ICMP) connectivity is working.
    /// This class is only used for connectivity checks.
    /// This class DOES NOT check anything about AllaRio
    /// </summary>

    public class PingService
    {
        /// <summary>
        /// Number of echo requests sent to each host.
        /// </summary>
        private const int PING_TIMES = 4;

        public PingService()
        {
        }

        /// <summary>
        /// Returns one SanityCheck per host, in hostList order; hostList must hold strings.
        /// </summary>
        public ArrayList doSanityCheck(ArrayList hostList)
        {

            ArrayList results = new ArrayList();

            for(int i=0; i<hostList.Count; i++)
            {
                
                string host = (string) hostList[i];


                //SanityCheckResults is meant to be the return value object.
                SanityCheck sanityCheck = new SanityCheck();
                sanityCheck.Hostname = host;

                //perform a ping
                PingTimeResult pingResult = new PingTimeResult();
                try
                {
                    IPAddress[] ipAddresses = PingUtility.nameServerLookup(host);
                    // Only the first resolved address is pinged.
                    pingResult.addResults(PingUtility.getPingTimes(ipAddresses[0], PING_TIMES));
                    
                    sanityCheck.Pass = true;
                }
                catch (Exception e)
                {
                    // Any failure in lookup or ping marks the host failed, but the possibly empty
                    // result is still attached below.
                    LogService.logError("Exception while trying to ping " + host + "(" + host + ")", e);
                    // something bad happened so flag that we failed for the host.
                    sanityCheck.Pass = false;
                   

                }

                // Put the results into the SanityCheck object.
                // This will have each ping's RTT, AVG,MIN,MAX, and PING HOP count records.
                sanityCheck.SanityCheckResult = pingResult;

                // add the results to redistributable object.
                results.Add(sanityCheck);
            }
            return results;
        }
        
        /// <summary>
        /// If it returns 100%, it means all the hosts passed the check.
        /// Otherwise it means a portion of it failed.
        /// This is used to show on the screen as warning level.
        /// </summary>
        /// <param name="sanityChecks"></param>
        /// <returns></returns>
        public double getScore(ArrayList sanityChecks)
        {
            //Count total number of unit tests that passed.
            int unitTestsPassed = 0;
            for (int i = 0; i < sanityChecks.Count; i++)
            {
                SanityCheck sanityCheck = (SanityCheck)sanityChecks[i];
                if (sanityCheck.Pass)
                {
                    unitTestsPassed++;
                }
            }

            // held as doubles so the division is floating point.
            // we need floating point division for the percentage we are trying to determine.
            double passed = unitTestsPassed;
            double totalTests = sanityChecks.Count;

            // E.g. 3 of 4 passed gives 75.0; an empty list gives 0 divided by 0, which is NaN.
            return passed / totalTests * 100d;
        }
    }
}
