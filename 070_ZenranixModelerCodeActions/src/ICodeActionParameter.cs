/*
 * Declares one parameter of a code action: its name, type, description, category and whether it is
 * required, with the owning action as Container.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.ExposedActions;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.CodeActions
{
	[ModelInterface("CodeActions", "CodeActionParameter")]
	public interface ICodeActionParameter : IIdentifiable, INamedObject, IStorageObject, IHasContext, INamedDocumentObject, IDocumentObject, IUndoManagerProvider, IHelpPageNameProvider, IElement
	{
		string TypeAsString { get; }

		ICodeAction Container { get; }

		/// <summary>
		/// There are two rename paths. Rename goes through an IRenamer, while ObsoleteRename takes
		/// only the mode and the new name. Both report the outcome as a bool.
		/// </summary>
		bool Rename(IRenamer renamer, ActionMode mode, string newName);

		bool ObsoleteRename(ActionMode mode, string newName);

		string Name { get; set; }

		ParameterType Type { get; set; }

		string Description { get; set; }

		string Category { get; set; }

		bool IsRequired { get; set; }
	}
}
