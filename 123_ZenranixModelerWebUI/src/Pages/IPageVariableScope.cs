/*
 * Returns the document object that defines the variable scope.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.WebUI.Pages
{
	public interface IPageVariableScope
	{
		IDocumentObject GetVariableScope();
	}
}
