using UnityEngine;

namespace Fenralor.Utils.Notifications
{
	/// <summary>
	/// Simple non-generic calendar unit to be used in the local notifications.
	/// </summary>
	public enum FenralorCalendarUnit
	{
		/// <summary>
		/// None is 0; the units then run from Second (1) to Year (7), shortest first.
		/// </summary>
		None,
		Second,
		Minute,
		Hour,
		Day,
		Week,
		Month,
		Year,
	}
}
