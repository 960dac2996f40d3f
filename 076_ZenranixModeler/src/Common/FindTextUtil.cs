/*
 * Walks the TProperty-typed primitive properties under a storage root and passes each non-null
 * value, as a string, to the match callback along with the object that owns it. Properties marked
 * NoTextSearch are skipped.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using System;
using System.Linq;
using System.Reflection;

namespace Zenranix.Modeler.Common
{
	// common/Find/FindTextUtil.cs
	public static class FindTextUtil
	{
		public static void PerformQuery<TProperty>(IStorageObject root, Action<IDocumentObject, string> match, string languageCode)
		{
			foreach (var pointer in root.GetPrimitiveProperties<TProperty>().Where(p => p.CachedProperty.Property.GetCustomAttribute<NoTextSearchAttribute>() == null))
			{
				var value = pointer.Get();
				if (value != null)
				{
					// The Translation case must stay before the IDocumentObject case, because
					// translations are also document objects and would otherwise match in every
					// language.
					switch (pointer.StorageObject)
					{
						case Translation translation:
						{
							if (translation.LanguageCode == languageCode)
							{
								match(translation, value.ToString());
							}
							break;
						}
						case IDocumentObject documentObject:
						{
							match(documentObject, value.ToString());
							break;
						}
					}
				}
			}
		}
	}
}
