using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting
{
	/// <summary>
	/// This widget has been replaced because its containers can't be of another type than the type of this widget.
	/// As we can't convert a type in the model, we replaced this widget with <see cref="ReportWidget"/>
	/// </summary>
	[ModelClass("Reports", "ReportPane")]
	[Obsolete]
	public class OldReportPane : Widget, IWidgetContainer
	{
		/// <summary>
		/// The model loader calls this constructor, which is why it stays even without direct
		/// callers.
		/// </summary>
		[UsedImplicitly]
		protected OldReportPane(IWidgetContainer container) : base(container)
		{
		}

		[ModelProperty("ParameterWidget", RetentionType.ModelInclude)]
		public Widget ParameterWidget { get; set; }

		[ModelProperty("ReportWidget", RetentionType.ModelInclude)]
		public Widget ReportWidget { get; set; }

		[ModelProperty("GenerateOnLoad", RetentionType.ModelInclude)]
		public bool GenerateOnLoad { get; set; }

		public override bool HasTabIndex => false;

		public override bool IsLayoutWidget => true;

		public override string GetHelpPageName()
		{
			return "Report+Pane";
		}

		/// <summary>
		/// Both properties are checked on their own, so a child held in both slots is cleared from
		/// both.
		/// </summary>
		public void RemoveChild(IFormsElement child)
		{
			if (child == ParameterWidget)
			{
				ParameterWidget = null;
			}
			if (child == ReportWidget)
			{
				ReportWidget = null;
			}
		}

		public void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
		{
			ReplaceChild(child, replacements.Single());
		}

		public void ReplaceChild(IWidget child, IWidget replacement)
		{
			if (child == ParameterWidget)
			{
				ParameterWidget = (Widget)replacement;
			}
			if (child == ReportWidget)
			{
				// The replacement is cast to Widget, so it must be a Widget in order to fit these
				// slots.
				ReportWidget = (Widget)replacement;
			}
		}
	}
}
