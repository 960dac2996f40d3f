/*
 * Contract for a stored document object with an undo manager and a context that holds exactly one
 * AttributePath.
 */
using Zenranix.Modeler.Undo;
namespace Zenranix.Modeler.DomainModels.Paths
{
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Utility;

	/// <summary>
	/// Interface IAttributePathContainer
	///</summary>
	public interface IAttributePathContainer
		:
			IDocumentObject,
			IUndoManagerProvider,
			Zenranix.Modeler.Storage.IStorageObject,
			Zenranix.Modeler.Common.IHelpPageNameProvider,
			Zenranix.Modeler.Projects.IHasContext,
			Zenranix.ModelSDK.Structures.IElement

	{
		/// <summary>
		/// It has a setter, so callers replace the whole path object.
		/// </summary>
		AttributePath AttributePath
		{
			get;
			set;
		}
	}
}
