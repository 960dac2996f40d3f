/*
 * Declares lookup of code actions of type TAction, filtered by module type, with all modules as
 * the default.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.CodeActions
{
	public interface ICodeActionRepository<TAction>
		where TAction : ICodeAction
	{
		IEnumerable<TAction> GetCodeActions(ModuleTypeFilter moduleTypeFilter = ModuleTypeFilter.All);
	}
}
