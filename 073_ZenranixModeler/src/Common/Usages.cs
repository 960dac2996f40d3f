/*
 * Collects the usages that storage objects report and answers which usages refer to a given
 * identifier. Collect walks an object tree and hands each usage provider a UsagesInfo that adds
 * into one Usages. Queries then filter that list by the identifiers each usage holds. The
 * extension methods work on any sequence of usages, to find references to an object or to rewrite
 * identifiers after renames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
	public static class UsagesUtil
	{
		public static IEnumerable<Usage> FindUsagesOf(this IEnumerable<Usage> usages, IIdentifiable storageObject)
		{
			var identifier = storageObject.Identifier;
			// A usage counts only if it is relevant to the user and the identifier is one of its
			// top-level identifiers, not merely a parent in a chain; Distinct then merges usages
			// with the same document, origin and property name.
			return usages.Where(usage => usage.Identifiers.Contains(identifier) && usage.IsRelevantToUser && usage.ToplevelIdentifiers.Contains(identifier)).Distinct();
		}

		/// <summary>
		/// Points every identifier of the usages that equals the old identifier of a rename at its
		/// new identifier. Renames are checked in order, so with chained renames such as A to B and
		/// B to C an identifier can be rewritten twice.
		/// </summary>
		public static void ApplyRenames(this IEnumerable<Usage> usages, IList<IdentifierRename> renames)
		{
			foreach (Usage usage in usages)
			{
				foreach (IIdentifier identifier in usage.Identifiers)
				{
					foreach (IdentifierRename rename in renames)
					{
						if (identifier.Equals(rename.OldIdentifier))
						{
							identifier.MakeIdenticalTo(rename.NewIdentifier);
						}
					}
				}
			}
		}
	}

	public class Usages : IUsages
	{
		/// <summary>
		/// Walks the storage objects under obj; a provider can set SkipChildren to stop descent
		/// below it.
		/// </summary>
		public static Usages Collect(IStorageObject obj)
		{
			var usages = new Usages();
			obj.ForEachStorageObjectDo<IHasUsages>(
				usageProvider =>
					{
						var usagesInfo = new UsagesInfo(usages);
						usageProvider.CollectUsages(usagesInfo.Add);
						return !usagesInfo.SkipChildren;
					});
			return usages;
		}

		public Usages()
		{
			collection = new List<Usage>();
			// The set is built on the first read of IdsThatNeedModuleRoles and is not rebuilt, so
			// usages added afterwards are not in it.
			publicIdsCache = new Lazy<HashSet<IIdentifier>>(() => GetIdsThatNeedModuleRoles().ToSet());
		}

		private readonly List<Usage> collection;
		private readonly Lazy<HashSet<IIdentifier>> publicIdsCache;

		public HashSet<IIdentifier> IdsThatNeedModuleRoles => publicIdsCache.Value;

		private IEnumerable<IIdentifier> GetIdsThatNeedModuleRoles()
		{
			return collection.Where(usage => usage.IsPublicUse).SelectMany(usage => usage.Identifiers);
		}

		public void AddUsage(Usage usage)
		{
			collection.Add(usage);
		}

		public string GetUniqueName(string prefix, IEnumerable<string> existingNames, Func<string, Identifier> createId = null)
		{
			var existingNamesSet = new HashSet<string>(existingNames, StringComparer.InvariantCultureIgnoreCase);
			string name;
			var i = 1;
			while (true)
			{
				// Tries prefix, prefix_2, prefix_3 and so on. With prefix Entity and existing
				// names entity and Entity_2, case is ignored, so Entity_3 is the first free
				// candidate; it is taken unless createId gives an identifier that already has
				// usages.
				name = prefix + (i > 1 ? "_" + i : "");
				if (!existingNamesSet.Contains(name))
				{
					var id = createId?.Invoke(name);
					// obj may be null here, because it is read only when contained references are
					// skipped.
					if (id == null || FindUsagesOf(null, id, false, false).Count <= 0)
					{
						break;
					}
				}
				i++;
			}
			return name;
		}

		public ReadOnlyList<Usage> GetAllUsages()
		{
			return collection.ReadOnly();
		}

		public IList<Usage> FindUsagesOf(IStorageObject obj, IIdentifier identifier, bool skipContainedReferences = false, bool onlyRelevantReferences = false)
		{
			var result = new List<Usage>();

			HashSet<IStorageObject> allInObj = null;
			if (skipContainedReferences)
			{
				// Used to drop usages whose origin lies inside obj, so that only references from
				// outside it remain.
				allInObj = obj.GetAllStorageObjects<IStorageObject>().ToSet();
			}
			foreach (var usage in collection)
			{
				if (usage.Identifiers.Contains(identifier))
				{
					// With onlyRelevantReferences, a usage is kept only if it is relevant, refers
					// to the identifier at top level, and no earlier result has the same document,
					// origin and property name.
					if (onlyRelevantReferences && !(usage.IsRelevantToUser && usage.ToplevelIdentifiers.Contains(identifier) && !result.Exists(r => r.Document == usage.Document && r.Origin == usage.Origin && r.PropertyName == usage.PropertyName)))
					{
						continue;
					}

					if (skipContainedReferences)
					{
						// A usage without an origin is judged by its document instead.
						var usageOrigin = usage.Origin ?? (IStorageObject)usage.Document;
						if (allInObj.Contains(usageOrigin))
						{
							continue;
						}
					}
					result.Add(usage);
				}
			}
			return result;
		}

		/// <summary>
		/// Wraps existing usages without walking any objects; the module-role set is still computed
		/// lazily from them.
		/// </summary>
		public static IUsages From(IEnumerable<Usage> usages)
		{
			var result = new Usages();
			result.collection.AddRange(usages);
			return result;
		}
	}
}
