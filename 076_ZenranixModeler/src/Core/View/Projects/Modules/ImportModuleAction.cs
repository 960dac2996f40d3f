/*
 * Whether an imported module is added as a new module or replaces an existing one.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Core.View.Projects.Modules
{
	public enum ImportModuleAction
	{
		[Description("Add as a new module")]
		Add,
		[Description("Replace existing module")]
		Replace
	}
}
