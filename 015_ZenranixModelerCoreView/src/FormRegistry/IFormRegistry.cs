/*
 * Looks up the form that belongs to a given document object.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core.View.FormRegistry
{
	public interface IFormRegistry
	{
		IDocumentObjectForm GetForm(IDocumentObject obj);
	}
}
