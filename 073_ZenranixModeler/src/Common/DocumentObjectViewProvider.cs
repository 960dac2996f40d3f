using System;

namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// Base class for providers that edit document objects of a specific type.
	/// </summary>
	/// <typeparam name="T">The type</typeparam>
	public abstract class DocumentObjectViewProvider<T> : IDocumentObjectViewProvider where T : IDocumentObject
	{
		public Type DocumentObjectType => typeof(T);

		/// <summary>
		/// The cast throws InvalidCastException for anything not T; the manager only passes objects
		/// whose exact type is T.
		/// </summary>
		public void Edit(IDocumentObject documentObject)
		{
			EditDocumentObject((T) documentObject);
		}

		protected abstract void EditDocumentObject(T documentObject);
	}
}
