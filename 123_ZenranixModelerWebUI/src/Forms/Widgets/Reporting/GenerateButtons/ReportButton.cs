/*
 * Defines a report-generation button widget whose only model data is a translatable caption. The
 * public constructor first runs the private one, which creates an empty caption Text owned by this
 * widget. It then sets a default caption for the given language inside UndoManager.JustDo. The
 * Caption string reads and writes the current-language text of that same Text object. Model checks
 * always add an error for this widget on top of the base checks.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.GenerateButtons;

[ModelClass("Reports", "ReportButton", SdkName = "Reports$ReportButton")]
[UIName("Generate report button")]
[SupportedOn(FeatureContext.WithDataWeb)]
public sealed class ReportButton : Widget, IHasTexts
{
	public ReportButton(IWidgetContainer container, string languageCode) : this(container)
	{
		UndoManager.JustDo(this, delegate
		{
			this.CaptionText.Set(languageCode, "Generate report");
		});
	}

	[ModelProperty("Caption", Changeable=RetentionType.Default, SdkName="caption")]
	public Text CaptionText
	{
		get
		{
			return this.captionText;
		}
		// Rejects null and re-parents the assigned Text to this widget, so the caption stays owned
		// here.
		private set
		{
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}
			this.captionText = value;
			value.Container = this;
		}
	}
	
	public string Caption
	{
		get
		{
			return this.CaptionText.CurrentText;
		}
		set
		{
			this.CaptionText.CurrentText = value;
		}
	}
	
	public void CollectTexts(TextOccurrences occurrences)
	{
		if (this.CaptionText != null)
		{
			occurrences.AddOccurrence(this, this.CaptionText);
		}
	}

	public override bool HasTabIndex
	{
		get { return false; }
	}

	public override string GetNamePrefix()
	{
		return "reportButton";
	}

	public override string GetHelpPageName()
	{
		return "report-button";
	}

	public override void Check(IProblems problems)
	{
		base.Check(problems);
		problems.AddError(ProblemDescriptions.CE6028__REPORT_WIDGET_DEPRECATED_IN_ZENRANIX_).At(this);
	}
	
	ReportButton(IWidgetContainer container) : base(container)
	{
		this.captionText = new Text(this);
	}
	
	Text captionText;
}
