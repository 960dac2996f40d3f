namespace Zenranix.Modeler.Storage.Operations
{
	/// <summary>
	/// Writes a unit to a byte array
	/// </summary>
	public interface IUnitWriter
	{
		/// <summary>
		/// Generates a byte array that represents a BSON structure of the specified unit.
		/// </summary>
		/// <param name="unit">The unit to serialize.</param>
		/// <returns>The BSON structure.</returns>
		byte[] GenerateBsonContents(IStorageUnit unit);
	}
}
