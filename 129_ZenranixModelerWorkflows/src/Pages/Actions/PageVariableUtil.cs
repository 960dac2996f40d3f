/*
 * Extension for client actions that picks the first available page variable whose type can be used
 * as the requested type; callers test HasValue or use Do for the no-match case.
 */
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.Workflows.Pages.Actions;

internal static class PageVariableUtil
{
	public static Option<PageVariable> FindVariableOfType(this ClientAction container, DataType variableType)
	{
		return PageVariable.GetAllAvailable(container, (PageVariable variable) => variable.Type.CanBeUsedAs(container, variableType)).FirstOrDefault();
	}
}
