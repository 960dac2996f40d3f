using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Storage.Operations
{
	/// <summary>
	/// Finds the unit storage ID of the unit at the root of a model.
	/// </summary>
	public interface IRootIdRetriever
	{
		/// <summary>
		/// Gets the root identifier according to the mpr metadata.
		/// </summary>
		/// <param name="projectFilePath">The project file path.</param>
		/// <returns>The id, or an empty option if not available or if there's no mpr file.</returns>
		Option<System.Guid> GetRootId(string projectFilePath);
	}
}
