/*
 * Finds a project's feedback widgets by their widget type id and reads their app id property. It
 * also exposes an embedded widget package resource as bytes, loaded once on first access.
 */
namespace Zenranix.Modeler.WebUI.Projects
{
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using Zenranix.Modeler.Internationalization;
	using Zenranix.Modeler.Core;
	using Zenranix.Modeler.Utility.Resources;
	using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
	using Zenranix.Modeler.Core.VersionControl;
	using System;
	using System.Data;
	using Eto.Drawing;
	using Zenranix.Modeler.Controls;

	public static class FeedbackWidgetUtil
	{
		public const string DEFAULT_APP_ID = "1";

		/// <summary>
		/// 1st key - legacy feedback widget
		/// 2nd key - native feedback widget
		/// </summary>
		private static readonly IEnumerable<string> feedbackWidgetIds
			= new string[] {
				"SprintrFeedbackWidget.SprintrFeedback",
				"com.zenranix.widget.native.feedback.Feedback"
			};

		/// <summary>
		/// The resource stream is copied into memory on the first read of SprintrFeedbackWidget,
		/// and Lazy then hands every caller the same array instance.
		/// </summary>
		private static readonly Lazy<byte[]> lazySprintrFeedbackWidget = new Lazy<byte[]>(() => {
			using var ms = new MemoryStream();
			using (var input = ResourceUtil.GetResourceStream(typeof(FeedbackWidgetUtil), "SprintrFeedbackWidget.mpk"))
			{
				input.CopyTo(ms);
				return ms.ToArray();
			}
		});

		private const string APP_ID_PROPERTY_KEY = "sprintrapp";

		public static IEnumerable<CustomWidget> GetFeedbackWidgets(IProject project)
		{
			// Both widget ids listed above match; the result is a deferred query, evaluated again
			// on each enumeration.
			return project.GetAllStorageObjects<CustomWidget>()
				.Where(w => feedbackWidgetIds.Contains(w.Type.WidgetId));
		}

		public static WidgetProperty GetAppIdProperty(CustomWidget feedbackWidget)
		{
			// Returns the first property with the app id key, or null when there is none, which
			// the check then treats as a non-default id.
			return feedbackWidget.Object.Properties.FirstOrDefault(prop => prop.Type.Key == APP_ID_PROPERTY_KEY);
		}

		public static byte[] SprintrFeedbackWidget => lazySprintrFeedbackWidget.Value;
	}

}
