/*
 * Declares one operation that updates a call action's parameter mappings from a code action, which
 * is passed as plain ICodeAction rather than TAction.
 */
namespace Zenranix.Modeler.CodeActions.CallActions
{
	public interface ICodeActionParameterMappingUpdater<TAction, TParameter, TMapping>
		where TAction : ICodeAction
		where TParameter : class, ICodeActionParameter
		where TMapping : class, ICodeActionParameterMapping<TParameter>
	{
		void Update(ICodeActionCallAction<TAction, TParameter, TMapping> codeActionCallAction, ICodeAction codeAction);
	}
}
