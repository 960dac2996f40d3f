/*
 * A reference by name to an object of type T in the same document as its container. The name is
 * kept in an UndoAware holder so renames take part in undo. It is stored as a plain string and
 * resolved on each call by searching the container's document. Equality compares the document and
 * the name.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
	public sealed class LocalIdentifier<T> : ILocalIdentifier where T: class, INamedDocumentObject
	{
		private readonly IDocumentObject container;
		private readonly UndoAware<string> _name;

		public LocalIdentifier(IDocumentObject container, string name)
		{
			this.container = container;
			this._name = new UndoAware<string>(container, name);
		}

		public string Name
		{
			get => this._name.Value;
			private set => this._name.Value = value;
		}

		public Type ReferredType => typeof(T);

		public override string ToString()
		{
			return Name;
		}

		[ToStorage]
		public string ToStorage()
		{
			return Name;
		}

		[FromStorage]
		public static LocalIdentifier<T> FromStorage(string name, IDocumentObject container)
		{
			return new LocalIdentifier<T>(container, name);
		}

		public void UpdateName(IDocumentObject referredObject, string oldName, string newName)
		{
			// Only identifiers of a matching type and name follow a rename. For example, renaming
			// an object from A to B leaves an identifier of another type named A unchanged.
			if (referredObject is T && Name == oldName)
			{
				Name = newName;
			}
		}

		public T ResolveUncached()
		{
			// A container outside any document resolves to null.
			var doc = container.GetDocument()?.Apply<IDocument, IStorageObject>((d) => d);
			if (doc == null)
				return null;
			return doc.GetAllStorageObjects<T>()
				.Where(o => o.Name == this.Name)
				.SingleOrDefaultSafe();
		}

		public IDocument GetDocument()
		{
			return container.GetDocument();
		}

		public override bool Equals(object obj)
		{
			return obj is LocalIdentifier<T> local && local.container.GetDocument() == this.container.GetDocument() && local.Name == this.Name;
		}

		public override int GetHashCode()
		{
			return this._name.GetHashCode();
		}

		public static bool operator ==(LocalIdentifier<T> left, LocalIdentifier<T> right)
		{
			// Uses object.Equals, so two nulls are equal and a single null side gives false.
			return Equals(left, right);
		}

		public static bool operator !=(LocalIdentifier<T> left, LocalIdentifier<T> right)
		{
			return !Equals(left, right);
		}
	}
}
