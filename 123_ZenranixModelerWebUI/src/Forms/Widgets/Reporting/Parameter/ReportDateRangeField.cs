/*
 * Represents one date-range field inside a report date parameter, holding a translatable caption
 * and a range type. The public constructor runs the private one first, so the caption Text and the
 * undo-aware type (starting at Year) exist before the given label and type are applied inside
 * UndoManager.JustDo. The field reaches its owning selector through Container, which also gives
 * its position in the selector's Fields list.
 */
using System;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.Parameter;

[ModelClass("Reports", "ReportDateRangeField", SdkName = "Reports$ReportDateRangeField")]
[SelectableElement]
public sealed class ReportDateRangeField : DocumentObject<ReportDateRangeSelector>, IFormsElement
{
	/** The default value for the 'type' field. */
	public const DateRangeFieldEnum DEFAULT_TYPE = DateRangeFieldEnum.Year;
	
	public ReportDateRangeField(ReportDateRangeSelector container, string label, DateRangeFieldEnum type, string languageCode) : this(container)
	{
		UndoManager.JustDo(this, delegate
		{
			this.captionText.Set(languageCode, label);
			this.Type = type;
		});
	}
	
	[ModelProperty("Caption", Changeable=RetentionType.Default, SdkName="caption")]
	public Text CaptionText
	{
		get
		{
			return this.captionText;
		}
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
	
	[ModelProperty("Type", Changeable=RetentionType.Default, SdkName="type")]
	public DateRangeFieldEnum Type
	{
		get
		{
			return this._type.Value;
		}
		set
		{
			this._type.Value = value;
		}
	}
	
	public string Caption
	{
		get
		{
			return this.captionText.CurrentText;
		}
		set
		{
			this.captionText.CurrentText = value;
		}
	}

	/// <summary>
	/// <see cref="ReportDateRangeSelector"/> which manages this <see cref="ReportDateRangeField"/>.
	/// </summary>
	[UIContainer]
	internal new ReportDateRangeSelector UIContainer => this.Container;

	/// <summary>
	/// Position in the owner's Fields list. By the IList contract this is -1 if the field is no
	/// longer in that list.
	/// </summary>
	public int Index => this.Container.Fields.IndexOf(this);

	public void CollectTexts(TextOccurrences occurrences)
	{
		if (this.CaptionText != null)
		{
			occurrences.AddOccurrence(this, this.CaptionText);
		}
	}

	IFormsElementContainer IFormsElement.Container
	{
		get
		{
			return this.Container;
		}
		set
		{
			// The cast throws InvalidCastException when the new container is any other
			// IFormsElementContainer, so a field can only be attached to a date-range selector.
			this.Container = (ReportDateRangeSelector)value;
		}
	}

	public override string GetHelpPageName()
	{
		return "date-range-field";
	}
	
	ReportDateRangeField(ReportDateRangeSelector container) : base(container)
	{
		this.captionText = new Text(this);
		this._type = new UndoAware<DateRangeFieldEnum>(this, DEFAULT_TYPE, false);
	}
	
	Text captionText;
	readonly UndoAware<DateRangeFieldEnum> _type;
}
