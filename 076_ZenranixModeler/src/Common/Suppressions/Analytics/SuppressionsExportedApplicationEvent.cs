/*
 * Analytics event marking a suppression export; it carries the base class's empty payload.
 */
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Common.Suppressions.Analytics
{
	internal class SuppressionsExportedApplicationEvent : SuppressWarningApplicationEventBase
	{
		public override string ApplicationEventType => "warning_suppression_export";
	}
}
