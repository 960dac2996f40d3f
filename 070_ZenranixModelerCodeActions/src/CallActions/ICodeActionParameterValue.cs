/*
 * Declares the model interface for a value supplied to a code action parameter, owned by a
 * CodeActionParameterMapping. It offers queries for completeness, entity identity and used
 * variables, plus renaming, post-processing and checks.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.CodeActions.CallActions
{
	[ModelInterface("Microflows", "CodeActionParameterValue")]
	public interface ICodeActionParameterValue : IDocumentObject<CodeActionParameterMapping>, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, IElement, IElement<CodeActionParameterMapping>
	{
		bool IsFilledIn { get; }

		EntityIdentifier GetEntityId(IMicroflowExpressionContext microFlowExpressionContext);

		void Postprocess(IMicroflowExpressionContext context);

		IEnumerable<string> GetUsedVariables();

		void RenameVariable(string oldName, string newName);

		/// <summary>
		/// parameterText comes in alongside the problems list, but an implementation may ignore it,
		/// as StringTemplateParameterValue does.
		/// </summary>
		void Check(IProblems problems, string parameterText);
	}
}
