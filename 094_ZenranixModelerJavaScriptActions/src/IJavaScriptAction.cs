/*
 * Describes a JavaScript action as a named, storable, undoable, documented and exposable code
 * action document, adding a typed identifier to the inherited interfaces.
 */
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.ExposedActions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaScriptActions
{
	public interface IJavaScriptAction : ICodeAction, INamedDocument, IDocument, IDocumentBase, IHasContext, IUndoManagerProvider, IStorageUnit, IStorageObject, IDocumentObject, IHelpPageNameProvider, ModelSDK.Structures.IElement, INamedDocumentObject, INamedObject, IDocumentedObject, IIdentifiable, ICopyable, IDeletable, IRenameableObject, IExposableAction
	{
		JavaScriptActionIdentifier Identifier { get; }
	}
}
