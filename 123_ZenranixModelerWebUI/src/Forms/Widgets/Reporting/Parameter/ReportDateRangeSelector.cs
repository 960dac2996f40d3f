/*
 * Models a report date parameter made of date-range fields, optional from/to captions and a year
 * range. The private constructor creates every undo-aware value with its default, plus the two
 * empty caption Texts. The public constructor calls it first, then sets the literal captions
 * "From" and "To" under the given language code and a year range ending at the current year, all
 * inside UndoManager.JustDo. Fields owns the ReportDateRangeField children, which RemoveChild
 * takes out again. The parameter accepts only DateTime-kind data set parameters.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.Parameter;

[ModelClass("Reports", "ReportDateRangeSelector", SdkName = "Reports$ReportDateRangeSelector")]
[UIName("Report date parameter")]
[SupportedOn(FeatureContext.WithDataWeb)]
public sealed class ReportDateRangeSelector : ReportParameter, IFormsElementContainer
{
	/** The default value for the 'minYear' field. */
	public const int DEFAULT_MIN_YEAR = 0;

	/** The default value for the 'maxYear' field. */
	public const int DEFAULT_MAX_YEAR = 0;

	/** The default value for the 'fieldsPerRow' field. */
	public const int DEFAULT_FIELDS_PER_ROW = 3;

	/** The default value for the 'showFromToRange' field. */
	public const bool DEFAULT_SHOW_FROM_TO_RANGE = true;

	public ReportDateRangeSelector(IWidgetContainer container, string languageCode) : this(container)
	{
		UndoManager.JustDo(this, delegate
		{
			this.fromCaptionText.Set(languageCode, "From");
			this.toCaptionText.Set(languageCode, "To");
			// Gives a span whose ends differ by four: when the clock's year is Y, MinYear is Y - 4
			// and MaxYear is Y. The private constructor on its own leaves both at 0.
			this.MinYear = DateTime.Now.Year - 4;
			this.MaxYear = DateTime.Now.Year;
		});
	}

	/// <summary>
	/// Exposes the backing undo-aware list itself, so callers add and reorder fields through it.
	/// Each field's Index reads its position from this list.
	/// </summary>
	[ModelProperty("Fields", Changeable=RetentionType.Default, SdkName="fields")]
	public IList<ReportDateRangeField> Fields => this.fields;
	
	[ModelProperty("MinYear", Changeable=RetentionType.Default, SdkName="minYear")]
	public int MinYear
	{
		get
		{
			return this._minYear.Value;
		}
		set
		{
			this._minYear.Value = value;
		}
	}
	
	[ModelProperty("MaxYear", Changeable=RetentionType.Default, SdkName="maxYear")]
	public int MaxYear
	{
		get
		{
			return this._maxYear.Value;
		}
		set
		{
			this._maxYear.Value = value;
		}
	}
	
	[ModelProperty("FieldsPerRow", Changeable=RetentionType.Default, SdkName="fieldsPerRow")]
	public int FieldsPerRow
	{
		get
		{
			return this._fieldsPerRow.Value;
		}
		set
		{
			this._fieldsPerRow.Value = value;
		}
	}
	
	[ModelProperty("ShowFromToRange", Changeable=RetentionType.Default, SdkName="showFromToRange")]
	public bool ShowFromToRange
	{
		get
		{
			return this._showFromToRange.Value;
		}
		set
		{
			this._showFromToRange.Value = value;
		}
	}
	
	[ModelProperty("FromCaption", Changeable=RetentionType.Default, SdkName="fromCaption")]
	public Text FromCaptionText
	{
		get
		{
			return this.fromCaptionText;
		}
		private set
		{
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}
			this.fromCaptionText = value;
			value.Container = this;
		}
	}
	
	[ModelProperty("ToCaption", Changeable=RetentionType.Default, SdkName="toCaption")]
	public Text ToCaptionText
	{
		get
		{
			return this.toCaptionText;
		}
		private set
		{
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}
			this.toCaptionText = value;
			value.Container = this;
		}
	}
	
	public string FromCaption
	{
		get
		{
			return this.fromCaptionText.CurrentText;
		}
		set
		{
			// Unlike the caption setters of the field and the button, this change is wrapped in
			// UndoManager.PropDo with a description string.
			UndoManager.PropDo(this, "from caption", delegate
			{
				this.fromCaptionText.CurrentText = value;
			});
		}
	}

	public string ToCaption
	{
		get
		{
			return this.toCaptionText.CurrentText;
		}
		set
		{
			// Wrapped the same way as FromCaption, under its own description string.
			UndoManager.PropDo(this, "to label", delegate
			{
				this.toCaptionText.CurrentText = value;
			});
		}
	}

	/// <summary>
	/// Only ReportDateRangeField children are removed; any other element type is ignored without
	/// error.
	/// </summary>
	public void RemoveChild(IFormsElement child)
	{
		var ddField = child as ReportDateRangeField;

		if (ddField != null)
		{
			this.fields.Remove(ddField);
		}
	}

	public void CollectTexts(TextOccurrences occurrences)
	{
		if (this.FromCaptionText != null)
		{
			occurrences.AddOccurrence(this, this.FromCaptionText);
		}
	
		if (this.ToCaptionText != null)
		{
			occurrences.AddOccurrence(this, this.ToCaptionText);
		}
	}

	/// <summary>
	/// Restricts binding to parameters whose type kind is DateTime; every other kind is rejected.
	/// </summary>
	public override bool AcceptsParameter(IDataSetParameter param)
	{
		return param.Type.Kind == DataTypeKind.DateTime;
	}

	public override string GetHelpPageName()
	{
		return "report-date-parameter";
	}
	
	ReportDateRangeSelector(IWidgetContainer container) : base(container)
	{
		// All backing objects must exist before the public constructor's JustDo block writes
		// captions and years into them.
		this.fields = new UndoAwareList<ReportDateRangeField>(this);
		this._minYear = new UndoAware<int>(this, DEFAULT_MIN_YEAR, false);
		this._maxYear = new UndoAware<int>(this, DEFAULT_MAX_YEAR, false);
		this._fieldsPerRow = new UndoAware<int>(this, DEFAULT_FIELDS_PER_ROW, false);
		this._showFromToRange = new UndoAware<bool>(this, DEFAULT_SHOW_FROM_TO_RANGE, false);
		this.fromCaptionText = new Text(this);
		this.toCaptionText = new Text(this);
	}
	
	readonly UndoAwareList<ReportDateRangeField> fields;
	readonly UndoAware<int> _minYear;
	readonly UndoAware<int> _maxYear;
	readonly UndoAware<int> _fieldsPerRow;
	readonly UndoAware<bool> _showFromToRange;
	Text fromCaptionText;
	Text toCaptionText;
}
