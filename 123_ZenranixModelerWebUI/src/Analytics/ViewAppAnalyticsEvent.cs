/*
 * Analytics event for viewing an app under the VIEW_APP type. It stores a profile kind name and an
 * operation result, and reports both as string pairs when ToDictionary is called.
 */
namespace Zenranix.Modeler.WebUI.Analytics
{
	using System.Collections.Generic;
	using Zenranix.Common;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Analytics.Events;

	public class ViewAppAnalyticsEvent : IAnalyticsEvent
	{
		private readonly string profileKindName;

		private readonly OperationResult operationResult;

		public ViewAppAnalyticsEvent(string profileKindName, OperationResult operationResult)
		{
			this.profileKindName = profileKindName;
			this.operationResult = operationResult;
		}

		public string EventType => "VIEW_APP";

		public Dictionary<string, string> ToDictionary()
		{
			// The result is sent as the enum's caption from EnumUtil, not its numeric value.
			// profileKindName is stored unchanged, so a null name becomes a null dictionary value.
			return new Dictionary<string, string>
			{
				{ "result", EnumUtil.GetCaption(operationResult) },
				{ "view_profile_kind", profileKindName }
			};
		}
	}
}
