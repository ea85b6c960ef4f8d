namespace StreamGuard1.model.network
{
	/// <summary>
	/// Summary description for SanityCheckResult.
	/// </summary>
	public class SanityCheckResult
	{
		/// <summary>
		/// Holds no data yet.
		/// </summary>
		public SanityCheckResult()
		{
		}
	}
}
