/*
 * Writes the JavaScript file for each JavaScript action that a user adds. It does so by
 * subscribing to DocumentAdded while a project is open and unsubscribing when the project closes.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.JavaScriptActions
{
	[Service]
	public class JavaScriptActionPlugin : PluginBase<JavaScriptActionPlugin>
	{
		public override void Init()
		{
		}

		public override void HandleProjectOpened(IProject project)
		{
			project.DocumentAdded += ProjectOnDocumentAdded;
		}

		public override void HandleProjectClosed(IProject project)
		{
			project.DocumentAdded -= ProjectOnDocumentAdded;
		}

		private void ProjectOnDocumentAdded(IDocumentBase obj, bool addedByUser, Option<DocumentCreatedAnalyticsEvent.Source> source)
		{
			// Documents that were not added by the user get no file written here.
			if (obj is JavaScriptAction jsa && addedByUser)
			{
				jsa.GenerateJavaScriptFile();
			}
		}
	}
}
