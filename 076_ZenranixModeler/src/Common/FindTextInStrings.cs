/*
 * Text-search source that hands every non-null string property of the project, and then of each
 * app-store module, to the match callback. Translations are reported only in the current language,
 * which is read from the modeler settings.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.View.Find;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.Common
{
	[Service]
	// common/Find/FindTextInStrings.cs
	public class FindTextInStrings : IFindTextQuery
	{
		private readonly IModelerSettingsManager modelerSettingsManager;

		public FindTextInStrings(IModelerSettingsManager modelerSettingsManager)
		{
			this.modelerSettingsManager = modelerSettingsManager;
		}

		public void PerformQuery(IProject project, Action<IDocumentObject, string> match)
		{
			var language = modelerSettingsManager.Settings.GetCurrentLanguageCode(project);
			FindTextUtil.PerformQuery<string>(project, match, language);
			// After the project itself, each app-store module is searched as
			// its own root.
			foreach (IModule appStore in project.GetModules(ModuleTypeFilter.AppStore, AppStoreModuleFilter.All))
			{
				FindTextUtil.PerformQuery<string>(appStore, match, language);
			}
		}

		/// <summary>
		/// Fixed ranking weight for this query; the XPath text search returns 7.
		/// </summary>
		public float Weight
		{
			get { return 9; }
		}
	}
}
