/*
 * A document object view that can also be told to start editing.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core.View.DomainModels
{
	public interface IDomainView: IDocumentObjectView
	{
		void Edit();
	}
}
