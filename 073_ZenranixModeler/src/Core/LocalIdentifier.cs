using System;
using System.Linq;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core
{
	/// <summary>
	/// Usually a LocalIdentifier has the Name of a named object in the document. The ambiguity is that there is no Id.
	/// Names are only compared to objects that have the same reference type.
	/// Names are updated upon renaming of the target element.
	/// </summary>
	public sealed class LocalIdentifier<T> : ILocalIdentifier where T : class, INamedDocumentObject
	{
		#region Private fields
			
		private readonly IDocumentObject container;
		/// <summary>
		/// Held as UndoAware so renames through Name take part in undo.
		/// </summary>
		private readonly UndoAware<string> _name;

		#endregion

		#region Constructor

		public LocalIdentifier(IDocumentObject container, string name)
		{
			this.container = container;
			_name = new UndoAware<string>(container, name, false);
		}

		#endregion

		#region ILocalIdentifier Members

		public string Name 
		{ 
			get => _name.Value; 
			private set => _name.Value = value;
		}

		public Type ReferredType
		{
			get { return typeof (T); }
		}

		public override string ToString()
		{
			return Name;
		}

		#endregion

		#region Storage

		/// <summary>
		/// Only the name is stored, and the container is supplied again on load.
		/// </summary>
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
		
		#endregion

		public void UpdateName(IDocumentObject referredObject, string oldName, string newName)
		{
			// Filters on both type and name. For example, renaming an object of type T from "A" to
			// "B" changes identifiers holding "A", while identifiers of other types keep "A".
			if (referredObject is T && Name == oldName)
			{
				Name = newName;
			}
		}
		
		public T Resolve()
		{
			var document = container.GetDocument();
			// A container that is not in a document has nothing to resolve against.
			if (document == null)
			{
				return null;
			}
			return document.GetAllStorageObjects<T>().Where(o => o.Name == Name).SingleOrDefaultSafe();
		}

		public override bool Equals(object obj)
		{
			var other = obj as LocalIdentifier<T>;
			// Equal when both refer to the same name in the same document, even from different
			// containers.
			return other != null && other.container.GetDocument() == container.GetDocument() && other.Name == Name;
		}
		
		public override int GetHashCode()
		{
			// Hashes only Name, which stays consistent with Equals because equal identifiers share
			// a name.
			return Name?.GetHashCode() ?? 0;
		}
		
		public static bool operator ==(LocalIdentifier<T> left, LocalIdentifier<T> right)
		{
			// The static Equals handles null operands, so two nulls compare equal.
			return Equals(left, right);
		}
		
		public static bool operator !=(LocalIdentifier<T> left, LocalIdentifier<T> right)
		{
			return !Equals(left, right);
		}
	}
}
