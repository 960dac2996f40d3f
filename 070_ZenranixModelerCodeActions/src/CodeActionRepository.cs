/*
 * Gathers the code actions of one type from a project's modules, filtered by module type;
 * subclasses fix the action type and supply the project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.CodeActions
{
	/// <summary>
	/// The code actions of one kind in the modules of a project.
	/// </summary>
	public abstract class CodeActionRepository<TAction> : ICodeActionRepository<TAction>
		where TAction : ICodeAction
	{
		protected readonly IProject project;

		protected CodeActionRepository(IProject project)
		{
			this.project = project ?? throw new ArgumentNullException(nameof(project));
		}

		public IEnumerable<TAction> GetCodeActions(ModuleTypeFilter moduleTypeFilter = ModuleTypeFilter.All)
		{
			// ToList gives a snapshot taken at call time, not a lazy query.
			return project.GetModules(moduleTypeFilter).SelectMany(module => module.GetDocuments<TAction>()).ToList();
		}
	}
}
