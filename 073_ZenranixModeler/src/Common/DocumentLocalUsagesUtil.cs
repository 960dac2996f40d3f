/*
 * Extension helpers for local identifiers, which are references by name between objects inside one
 * document. Renaming and checking both start from LocalUsages.Collect over the document. Resolving
 * looks up the name among the document's objects of the requested type.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System.Linq;

namespace Zenranix.Modeler.Common
{
	public static class DocumentLocalUsagesUtil
	{
		public static void UpdateLocalUsagesForRename(this IDocument document, IDocumentObject referredObject, string oldName, string newName)
		{
			foreach (var usage in LocalUsages.Collect(document))
			{
				// Each identifier decides whether to change: only those whose type matches the
				// renamed object and whose name equals oldName take newName.
				usage.LocalIdentifier.UpdateName(referredObject, oldName, newName);
			}
		}

		/// <summary>
		/// The object of the document that the local identifier names, found by name among the
		/// document's objects of type T; null when there is none or more than one.
		/// </summary>
		public static T Resolve<T>(IDocument document, LocalIdentifier<T> localIdentifier) where T : class, INamedDocumentObject
		{
			return document.GetAllStorageObjects<T>()
				.Where(o => o.Name == localIdentifier.Name)
				.SingleOrDefaultSafe();
		}

		public static bool CheckLocalUsages(this IDocument document, IProblems problems)
		{
			// Groups every named object by name once, so each usage below needs a lookup instead
			// of a new scan.
			var all = document.GetAllStorageObjects<INamedDocumentObject>().ToMultiDictionary(o => o.Name);
			var result = true;
			foreach (var usage in LocalUsages.Collect(document))
			{
				var identifier = usage.LocalIdentifier;
				// Only objects of the identifier's referred type count. For example, a name shared
				// by one matching object and one object of another type gives 1, so no error is
				// raised.
				var count = all[identifier.Name].Count(o => identifier.ReferredType.IsInstanceOfType(o));
				if (count == 0)
				{
					problems.AddError(ProblemDescriptions.CE0063__THERE_NO_CALLED(identifier.ReferredType.Type(true), identifier.Name)).AtProperty(usage.Origin, usage.PropertyName);
					result = false;
				}
				else if (count > 1)
				{
					problems.AddError(ProblemDescriptions.CE0064__THERE_MORE_THAN_ONE_CALLED(identifier.ReferredType.Type(true), identifier.Name)).AtProperty(usage.Origin, usage.PropertyName);
					result = false;
				}
			}
			return result;
		}
	}
}
