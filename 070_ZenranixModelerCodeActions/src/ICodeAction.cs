/*
 * Declares the model document for a code action: its type parameters, return type and return name,
 * and its ordered parameters, with factory methods for new parameters and type parameters. It also
 * answers whether a type parameter is in use, where the action's file lives, and whether every
 * parameter could be optional.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows.ExposedActions;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.CodeActions
{
	public interface ICodeAction : INamedDocument, IDocument, IDocumentBase, IHasContext, IUndoManagerProvider, IStorageUnit, IStorageObject, IDocumentObject, IHelpPageNameProvider, IElement, INamedDocumentObject, INamedObject, IDocumentedObject, IIdentifiable, ICopyable, IDeletable, IRenameableObject, IExposableAction
	{
		IList<TypeParameter> TypeParameters { get; }

		MxType ReturnType { get; set; }

		string ReturnName { get; set; }

		IList<ICodeActionParameter> Parameters { get; }

		ICodeActionParameter CreateParameter();

		/// <summary>
		/// Return the categories used by the parameters of this action
		/// </summary>
		IReadOnlyList<string> ParameterCategories { get; }

		TypeParameter CreateTypeParameter();

		bool IsTypeParameterUsed(TypeParameter typeParameter);

		/// <summary>
		/// Both arguments are optional and default to null.
		/// </summary>
		string GetAbsoluteFilePath(IModule module = null, string name = null);

		bool AllParametersCanBeOptional();
	}
}
