using UnityEngine;

namespace Fenralor.Utils.Flow
{
	/// <summary>
	/// Flow manager constants.
	/// </summary>
	public static class Constants
	{
		/// <summary>
		/// The flow classification.
		/// </summary>
		public const string FLOW_CLASSIFICATION = "FLOW";
	}
}
