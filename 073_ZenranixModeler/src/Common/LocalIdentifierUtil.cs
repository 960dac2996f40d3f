/*
 * Adds a Resolve extension that looks up the named object a LocalIdentifier refers to within a
 * given document.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Common
{
	public static class LocalIdentifierUtil
	{
		public static T Resolve<T>(this LocalIdentifier<T> localIdentifier, IDocument document) where T : class, INamedDocumentObject
		{
			return DocumentLocalUsagesUtil.Resolve(document, localIdentifier);
		}
	}
}
