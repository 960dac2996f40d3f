using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Storage.Operations
{
	/// <summary>
	/// Performs operations on document storage level objects.
	/// </summary>
	internal interface IStorageUtil
	{
		/// <summary>
		/// Checks whether the unit's hierarchy has no duplicate guids.
		/// </summary>
		/// <param name="unit"></param>
		/// <returns>
		/// A result with the id of the previously seen unit and the correponding unit if a duplicate is found.
		/// </returns>
		Result CheckForDuplicateGuids(IStorageUnit unit);
	}
}
