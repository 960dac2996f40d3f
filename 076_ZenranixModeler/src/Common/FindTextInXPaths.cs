/*
 * Text-search source that reports the string form of every XPath constraint in each module's
 * domain model and in each of its named documents. It covers all module types, including app-store
 * modules. The shared utility does the property walk and the language filtering.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.View.Find;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.XPathConstraints;
using System;

namespace Zenranix.Modeler.Common
{
	[Service]
	// common/Find/FindTextInXPaths.cs
	public class FindTextInXPaths : IFindTextQuery
	{
		private readonly IModelerSettingsManager modelerSettingsManager;

		public FindTextInXPaths(IModelerSettingsManager modelerSettingsManager)
		{
			this.modelerSettingsManager = modelerSettingsManager;
		}

		public void PerformQuery(IProject project, Action<IDocumentObject, string> match)
		{
			var language = modelerSettingsManager.Settings.GetCurrentLanguageCode(project);
			// Modules are visited in GetOrderedModules order, so matches arrive grouped by module.
			foreach (var module in project.GetOrderedModules(ModuleTypeFilter.All, AppStoreModuleFilter.All))
			{
				// Document the modeler expects to exist regardless
				FindTextUtil.PerformQuery<XPathConstraint>(module.DomainModel, match, language);

				// Other documents
				foreach (NamedDocument document in module.GetDocuments<NamedDocument>(false))
				{
					FindTextUtil.PerformQuery<XPathConstraint>(document, match, language);
				}
			}
		}

		public float Weight
		{
			get { return 7; }
		}
	}
}
