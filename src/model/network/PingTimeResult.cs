/*
 * Collects ping round-trip times as a SanityCheckResult in an untyped ArrayList. Times are added
 * one at a time or copied from another list.
 */
using System;
using System.Collections;

namespace StreamGuard1.model.network
{
	/// <summary>
	/// Holds the round-trip times collected by a ping test.
	/// </summary>
	public class PingTimeResult : SanityCheckResult
	{
		private ArrayList pingResults;
		public ArrayList PingResults
		{
			get
			{
				return this.pingResults;
			}

			set
			{
				this.pingResults = value;
			}

		}

		public PingTimeResult()
		{
			
			this.pingResults = new ArrayList();
		}

		public void addResult(Int32 result)
		{
			this.pingResults.Add(result);
		}

		/// <summary>
		/// Appends each element of results in order, so later changes to results do not alter this
		/// list.
		/// </summary>
		public void addResults(ArrayList results)
		{
			for (Int32 i = 0; i < results.Count; i++)
			{
				this.pingResults.Add(results[i]);
			}
		}
	}
}
