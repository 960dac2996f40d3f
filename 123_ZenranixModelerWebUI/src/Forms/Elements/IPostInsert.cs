/*
 * Defines a contract that combines five inherited interfaces with one parameterless callback that
 * implementers must supply.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Elements
{
	public interface IPostInsert : IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext
	{
		/// <summary>
		/// Takes no arguments and returns nothing, so implementations work only from their own
		/// reachable state.
		/// </summary>
		void OnPostInsert();
	}
}
