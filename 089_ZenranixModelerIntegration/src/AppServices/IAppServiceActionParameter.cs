/*
 * Describes one parameter of an app service action. On top of the shared document, storage and
 * naming contracts it adds a typed identifier, which parameter mappings use to refer to it, and
 * its type as text.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Integration.DataContract.Schema;

namespace Zenranix.Modeler.Integration.AppServices
{
	public interface IAppServiceActionParameter : IActionParameter, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, INamedObject, IIdentifiable
	{
		Identifier<IAppServiceActionParameter> TypedIdentifier { get; }
		string TypeAsString { get; }
	}
}
