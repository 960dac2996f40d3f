using System;

namespace Zenranix.Modeler.Storage.Mpr.Storage
{
	/// <summary>
	/// Transaction control for one open database.
	/// </summary>
	internal interface IMprStorageService : IDisposable
	{
		IMprMetadataRepository MetadataRepository { get; }
		IMprUnitRepository UnitRepository { get; }

		/// <summary>
		/// Vacuums the database.
		/// </summary>
		void Vacuum();

		/// <summary>
		/// Reads pragma data of the database.
		/// </summary>
		/// <param name="pragma">The data to request.</param>
		/// <returns>The data.</returns>
		object ReadPragma(PragmaStatements pragma);

		/// <summary>
		/// Prepares the transactor for access, by usually connecting to the underlying database connection.
		/// </summary>
		void PrepareForAccess();

		/// <summary>
		/// Finishes the transactor's access completely, by usually commiting changes and disconnecting from any underlying database connections.
		/// </summary>
		void FinalizeChanges();

		/// <summary>
		/// Finish the transactor's access without saving any changes.
		/// </summary>
		void RollbackChanges();
	}
}
