/*
 * Enumerations that describe a relative date range as an interval length paired with a modifier.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.DataStorage.DataSets
{
	public enum DateTimeIntervalLength
	{
		[UsedImplicitly]
		Day,
		[UsedImplicitly]
		Week,
		[UsedImplicitly]
		Period,
		Month,
		[UsedImplicitly]
		Quarter,
		[UsedImplicitly]
		Year
	}

	public enum DateTimeIntervalModifier
	{
		Last,
		This,
		Next,
		Past,
		Future,
		Always
	}
}
