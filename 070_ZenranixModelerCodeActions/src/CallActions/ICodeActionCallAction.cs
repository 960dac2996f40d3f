/*
 * Declares the contract for a microflow action that calls a code action, linking the action type,
 * its parameter type and a mapping type whose parameter must be that same TParameter.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.CodeActions.CallActions
{
	/// <summary>
	/// TAction and TParameter are covariant, so a call action over a derived action type can stand
	/// in for one over its base. TMapping cannot be, because AddParameterMapping takes it as input.
	/// </summary>
	public interface ICodeActionCallAction<out TAction, out TParameter, TMapping> : IMicroflowAction, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, IElement, IMaybeVariableSource, IUseVariable, IUseVariableBase
		where TAction : ICodeAction
		where TParameter : class, ICodeActionParameter
		where TMapping : class, ICodeActionParameterMapping<TParameter>
	{
		TAction Action { get; }

		Identifier ActionId { get; set; }

		ReadOnlyList<TMapping> ParameterMappings { get; }

		bool UseReturnVariable { get; set; }

		string VariableName { get; set; }

		DataType ReturnType { get; }

		DataType DefaultReturnType { get; }

		TMapping CreateParameterMapping(string parameterName, ICodeActionParameterValue value);

		void ClearParameterMappings();

		void AddParameterMapping(TMapping mapping);
	}
}
