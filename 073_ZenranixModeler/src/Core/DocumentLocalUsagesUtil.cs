/*
 * Extension methods for references that name objects in the same document, not identify them: a
 * rename rewrites the matching names, and a check reports names that match no object or more than
 * one object.
 */
using System.Linq;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core
{
	public static class DocumentLocalUsagesUtil
	{
		public static void UpdateLocalUsagesForRename(this IDocument document, IDocumentObject referredObject, string oldName, string newName)
		{
			// Each identifier changes only if the renamed object is of its referred type and its
			// current name equals oldName.
			foreach (var localUsage in LocalUsages.Collect(document))
			{
				localUsage.LocalIdentifier.UpdateName(referredObject, oldName, newName);
			}
		}
		
		public static bool CheckLocalUsages(this IDocument document, IProblems problems)
		{
			// Local usages are also checked on a document level
			var namedDocumentObjects = document.GetAllStorageObjects<INamedDocumentObject>().ToMultiDictionary(o => o.Name);
			var result = true;
			foreach (var localUsage in LocalUsages.Collect(document))
			{
				var localIdentifier = localUsage.LocalIdentifier;
				// Counts same-named objects that are instances of the referred type or derive from
				// it; for example, two such objects named Foo give a count of 2 and the "more than
				// one" error.
				var numReferred = namedDocumentObjects[localIdentifier.Name].Count(o => localIdentifier.ReferredType.IsInstanceOfType(o));
				if (numReferred == 0)
				{
					// Each error is attached to the origin object's property that holds the name.
					problems
						.AddError(ProblemDescriptions.CE0063__THERE_NO_CALLED(Description.Type(localIdentifier.ReferredType, true), localIdentifier.Name))
						.AtProperty(localUsage.Origin, localUsage.PropertyName);
					result = false;
				}
				else if (numReferred > 1)
				{
					problems
						.AddError(ProblemDescriptions.CE0064__THERE_MORE_THAN_ONE_CALLED(Description.Type(localIdentifier.ReferredType, true), localIdentifier.Name))
						.AtProperty(localUsage.Origin, localUsage.PropertyName);
					result = false;
				}
			}
			// False if any usage failed, but every usage is still checked, so all errors are
			// reported.
			return result;
		}
	}
}
