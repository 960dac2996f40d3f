namespace Zenranix.Modeler.WebUI.Analytics
{
	using System.Collections.Generic;
	using Zenranix.Modeler.Analytics.Events;

	/// <summary>
	/// Records that a page template was used to fill a new page in the page editor, by the
	/// template's full name.
	/// </summary>
	public class TemplateUsedInPageEditorAnalyticsEvent : IAnalyticsEvent
	{
		private readonly string templateName;

		public TemplateUsedInPageEditorAnalyticsEvent(string templateName)
		{
			this.templateName = templateName;
		}

		public string EventType => "TEMPLATE_USED_IN_PAGE_EDITOR";

		public Dictionary<string, string> ToDictionary()
		{
			return new Dictionary<string, string>
			{
				{ "template", templateName }
			};
		}
	}
}
