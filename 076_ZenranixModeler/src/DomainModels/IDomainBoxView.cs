/*
 * Views of domain model elements; box views add a rectangle and move by an offset.
 */
using Zenranix.Modeler.Common;
using System.Drawing;

namespace Zenranix.Modeler.DomainModels
{
	public interface IDomainBoxView : IDomainView
	{
		Rectangle Rectangle { get; }

		void Move(Size vector);
	}

	public interface IDomainView
	{
		IDocumentObject UntypedElement { get; }

		void Edit();
	}
}
