namespace Zenranix.Modeler.DomainModels
{
	/// <summary>
	/// Enum RangeType
	/// </summary>
	public enum RangeType
	{
		/// <summary>
		/// Greater than or equal to a value
		/// </summary>
		GreaterThanOrEqualTo,

		/// <summary>
		/// Smaller than or equal to a value
		/// </summary>
		SmallerThanOrEqualTo,

		/// <summary>
		/// Between two values
		/// </summary>
		Between
	}
}
