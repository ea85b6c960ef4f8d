/*
 * Carries the state of one sanity check: the host checked, whether it passed and an attached
 * result object.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;


namespace StreamGuard1.model.network
{
	/// <summary>
	/// Summary description for SanityCheck.
	/// </summary>
	public class SanityCheck
	{
		public const String ICMP = "ICMP";

		private String hostname;
		private bool pass;
		/// <summary>
		/// Stays null until a result is assigned.
		/// </summary>
		private SanityCheckResult sanityCheckResult;

		public SanityCheck()
		{
			// A check counts as failed until Pass is set.
			this.pass = false;
		}

		public string Hostname
		{
			get
			{
				return this.hostname;
			}

			set
			{
				this.hostname = value;
			}
		}

		public bool Pass{
			get
			{
				return this.pass;
			}
			set
			{
				this.pass = value;
			}
		}

		public SanityCheckResult SanityCheckResult{
			get
			{
				return this.sanityCheckResult;
			}
			set
			{
				this.sanityCheckResult = value;
			}
		}
	}
}
