using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Storage.Mpr
{
	/// <summary>
	/// File-level operations; each call takes the path of the .mpr file it works on.
	/// </summary>
	public interface IMprRepository
	{
		/// <summary>
		/// Writes the metadata together with every given unit into a new file.
		/// </summary>
		void CreateMpr(string filePath, MprMetadata metadata, IEnumerable<MprUnit> units);

		/// <summary>
		/// Retrieves the MPR metadata from the specified <paramref name="filePath"/>.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		/// <returns>The metadata.</returns>
		MprMetadata LoadMetaData(string filePath);

		/// <summary>
		/// Updates the meta data of the specified <paramref name="filePath"/> to the specified <paramref name="metadata"/>.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		/// <param name="metadata">The metadata.</param>
		void UpdateMetaData(string filePath, MprMetadata metadata);

		/// <summary>
		/// With loadContents false, only the unit rows are read and the contents blobs are skipped.
		/// </summary>
		MprInfo LoadMpr(string filePath, IProgressInfo info, bool loadContents);

		/// <summary>
		/// The whole file, unit contents included, with no progress reported.
		/// </summary>
		MprInfo LoadMpr(string filePath);

		MprUnit LoadUnit(string filePath, Guid unitID);

		/// <summary>
		/// Units are read in one call instead of one query per unit.
		/// </summary>
		ICollection<MprUnit> LoadUnits(string filePath, IEnumerable<Guid> unitIDs, bool loadContents);

		void InsertUnit(string filePath, MprUnit sourceUnit);

		/// <summary>
		/// Returns the units whose container is the given unit.
		/// </summary>
		ICollection<MprUnit> GetChildren(string filePath, Guid unitID, bool loadContents);

		void UpdateUnitContents(string filePath, MprUnit sourceUnit);

		void DeleteUnit(string filePath, Guid unitID);

		/// <summary>
		/// Vacuums the database of the .mpr file at <paramref name="filePath"/>.
		/// </summary>
		/// <param name="filePath">The path tot the .mpr file.</param>
		void Vacuum(string filePath);

		/// <summary>
		/// Read an sqlite PRAGMA statement
		/// </summary>
		/// <param name="filePath">The full file path to the mpr file</param>
		/// <param name="pragma">The pragma statement to read</param>
		/// <returns>The value for the pragma statement</returns>
		object ReadPragma(String filePath, PragmaStatements pragma);

		/// <summary>
		/// Keeps one handle open for a batch of unit changes made by the action.
		/// </summary>
		void DoWithMprHandle(string filePath, Action<IMprHandle> action);
		/// <summary>
		/// Rewrites the file in the requested database format.
		/// </summary>
		void ConvertMpr(String mprFilePath, DatabaseFormat newDatabaseFormat);
	}

}
