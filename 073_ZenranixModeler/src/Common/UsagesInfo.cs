using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DomainModels.Paths;

namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// Handed to one provider during collection; all instances feed the same Usages.
	/// </summary>
	public class UsagesInfo
	{
		private readonly Usages usages;

		public Boolean SkipChildren { get; set; }

		public UsagesInfo(Usages usages)
		{
			this.usages = usages;
		}

		private readonly AddUsageCallback addUsage;

		/// <summary>
		/// For providers written against UsagesInfo that are handed the AddUsageCallback of IHasUsages:
		/// the collector's callback is a UsagesInfo's own Add, whose Usages are fed directly; any
		/// other callback gets each usage passed on.
		/// </summary>
		public UsagesInfo(AddUsageCallback addUsage)
		{
			if (addUsage.Target is UsagesInfo info && info.usages != null)
			{
				this.usages = info.usages;
			}
			else
			{
				this.addUsage = addUsage;
			}
		}

		private void Report(Usage usage)
		{
			if (addUsage != null)
			{
				addUsage(usage.Origin, usage.Identifier, getPropertyName: () => usage.PropertyName, isRelevantToUser: usage.IsRelevantToUser, needsModuleRoles: usage.IsPublicUse);
			}
			else
			{
				usages.AddUsage(usage);
			}
		}

		public Usage AddUsage([NotNull] IDocumentObject origin, IIdentifier identifier, String propertyName = "")
		{
			return AddUsage(origin, identifier, () => propertyName);
		}

		public Usage AddUsage([NotNull] IDocumentObject origin, IIdentifier identifier, [NotNull] Func<String> getPropertyName)
		{
			Validate.ArgumentNotNull(origin, "origin");
			Validate.ArgumentNotNull(getPropertyName, "getPropertyName");
			var usage = new Usage(origin, identifier, getPropertyName);
			// A usage with a null identifier is returned for chaining but never stored.
			if (identifier != null)
			{
				Report(usage);
			}
			return usage;
		}

		/// <summary>
		/// The form of AddUsageCallback, for providers that report through the callback.
		/// </summary>
		public void Add([NotNull] IDocumentObject origin, IIdentifier identifier, String propertyName, Func<String> getPropertyName, Func<Boolean> isActuallyUsed, Boolean isRelevantToUser, Boolean needsModuleRoles)
		{
			if (isActuallyUsed != null && !isActuallyUsed())
			{
				return;
			}
			AddUsage(origin, identifier, getPropertyName ?? (() => propertyName)).RelevantToUser(isRelevantToUser).NeedsModuleRoles(needsModuleRoles);
		}

		public Usage AddUsage([NotNull] IDocumentObject origin, IPath path, String propertyName = "")
		{
			Validate.ArgumentNotNull(origin, "origin");
			var usage = new Usage(origin, path, () => propertyName);
			// A null path likewise yields an unstored usage.
			if (path != null)
			{
				Report(usage);
			}
			return usage;
		}
	}
}
