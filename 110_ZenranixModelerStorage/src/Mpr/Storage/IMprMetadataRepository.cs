namespace Zenranix.Modeler.Storage.Mpr.Storage
{
	/// <summary>
	/// Contains database actions for the storage of the meta data of a .mpr file.
	/// </summary>
	internal interface IMprMetadataRepository
	{
		/// <summary>
		/// Creates the meta data table and populates it with the specified data.
		/// </summary>
		/// <param name="metadata">The used meta data.</param>
		void CreateAndPopulateMetadataTable(MprMetadata metadata);

		/// <summary>
		/// Retrieves the meta data stored in the .mpr.
		/// </summary>
		/// <returns>The meta data.</returns>
		MprMetadata RetrieveMetadata();

		/// <summary>
		/// Updates the meta data to the specified values.
		/// </summary>
		/// <param name="metadata">The new meta data values.</param>
		void UpdateMetadata(MprMetadata metadata);
	}
}
