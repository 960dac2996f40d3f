/*
 * Identifies a named document by its name inside a module, with the module as the parent
 * identifier; the candidates when resolving are the documents of the requested type that the
 * module lists.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
	public abstract class NamedDocumentIdentifier<TIdentifier, TType> : IdentifierWithParent<TIdentifier, TType, IModule>, INamedDocumentIdentifier
		where TIdentifier : IdentifierWithParent<TIdentifier, TType, IModule> where TType : class, INamedDocument, INamedObject
	{

		protected NamedDocumentIdentifier(ModuleIdentifier parentId, string name) : base(parentId, name)
		{ }

		[FromStorage]
		public static TIdentifier FromString(string text)
		{
			// Parsing from text goes through the base helper, which is told that the parent part
			// is a module identifier.
			return FromString<TIdentifier>(text, typeof(ModuleIdentifier));
		}

		protected override IEnumerable<TType> GetObjectsInSameScope(IModule parent)
		{
			return parent.GetDocuments<TType>(false);
		}

		public INamedDocument ResolveAsDocument(IHasContext context)
		{
			return IdentifierUtil.Resolve<TType>(this, context);
		}
	}
}
