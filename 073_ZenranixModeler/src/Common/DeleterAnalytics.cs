/*
 * Sends analytics events for a deleted storage unit, choosing by its runtime type. A module sends
 * a module-deleted event and a domain-model document event, then passes each of its documents back
 * through LogDeletion. A folder only passes its documents through, a named document sends one
 * document-deleted event, and any other unit sends nothing.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;


namespace Zenranix.Modeler.Common
{
	[Service]
	internal class DeleterAnalytics : IDeleterAnalytics
	{
		private readonly IAnalyticsEventManager analytics;

		public DeleterAnalytics(IAnalyticsEventManager analytics)
		{
			this.analytics = analytics;
		}

		public void LogDeletion(IStorageUnit unit)
		{
			if (unit is IModule module)
			{
				LogDeletion(module);
			}
			else if (unit is IFolder folder)
			{
				LogDeletion(folder);
			}
			else if (unit is INamedDocument doc)
			{
				analytics.SendEvent(() => new DocumentDeletedAnalyticsEvent(doc));
			}
		}

		private void LogDeletion(IModule module)
		{
			analytics.SendEvent(() => new ModuleDeletedAnalyticsEvent(module.ID));
			analytics.SendEvent(() => DocumentDeletedAnalyticsEvent.ForDomainModelOfModule(module));
			module.GetDocuments().ForEach(LogDeletion);
		}

		private void LogDeletion(IFolder folder)
		{
			folder.GetDocuments().ForEach(LogDeletion);
		}
	}
}
