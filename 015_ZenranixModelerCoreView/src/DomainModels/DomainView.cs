using Zenranix.Common;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core.View.DomainModels
{
	/// <summary>
	/// Base of the views drawn on the domain model canvas: each shows one element of the domain
	/// model. The editor recreates its views on every rebuild and finds the selected ones again by
	/// Equals, so two views of the same kind showing the same element are equal (a dummy view made
	/// for a drag/drop or a selection matches the real one).
	/// </summary>
	public abstract class DomainView<T> : IDomainView
	{
		protected DomainView([NotNull] T element)
		{
			Element = element;
		}

		public T Element { get; }

		public IDocumentObject UntypedElement => (IDocumentObject)Element;

		public abstract void Edit();

		public override bool Equals(object obj)
		{
			return obj != null && obj.GetType() == GetType() && Equals(((DomainView<T>)obj).Element, Element);
		}

		public override int GetHashCode()
		{
			return Element == null ? 0 : Element.GetHashCode();
		}
	}
}
