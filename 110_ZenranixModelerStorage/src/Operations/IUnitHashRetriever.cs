using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Storage.Operations
{
	/// <summary>
	/// Retrieves hashes for mpr units.
	/// </summary>
	public interface IUnitHashRetriever
	{
		/// <summary>
		/// Retrieves the unit hashes from the .mpr at the specified project file path.
		/// </summary>
		/// <param name="projectFilePath">The path to the .mpr file.</param>
		/// <returns>Hashes per unit id.</returns>
		Dictionary<Guid, String> RetrieveUnitHashes(string projectFilePath);
	} 
}
