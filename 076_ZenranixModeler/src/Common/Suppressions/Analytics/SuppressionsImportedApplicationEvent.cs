/*
 * Analytics event marking a suppression import, with type key warning_suppression_import and no
 * payload entries.
 */
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Common.Suppressions.Analytics
{
	internal class SuppressionsImportedApplicationEvent : SuppressWarningApplicationEventBase
	{
		public override string ApplicationEventType => "warning_suppression_import";
	}
}
