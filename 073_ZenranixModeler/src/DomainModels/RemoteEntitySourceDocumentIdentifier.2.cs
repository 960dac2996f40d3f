/*
 * Identifies a remote entity source document by module identifier and name, and gives identifiers
 * value equality.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
	public class RemoteEntitySourceDocumentIdentifier<TType> : NamedDocumentIdentifier<RemoteEntitySourceDocumentIdentifier<TType>, TType>
		where TType : class, INamedDocument, INamedObject
	{
		protected RemoteEntitySourceDocumentIdentifier(ModuleIdentifier moduleIdentifier, string name)
			: base(moduleIdentifier, name)
		{
		}

		public override bool Equals(object obj)
		{
			var rhs = obj as RemoteEntitySourceDocumentIdentifier<TType>;
			// Two identifiers are equal when the other is of the same generic type and both
			// ParentId and Name match; names compare case-sensitively.
			return rhs != null && rhs.ParentId == ParentId && rhs.Name == Name;
		}

		public override int GetHashCode()
		{
			// Hashes the same two parts that Equals compares, so equal identifiers produce equal
			// hash codes.
			return HashUtil.Combine(ParentId.GetHashCode(), Name.GetHashCode());
		}
	}
}
