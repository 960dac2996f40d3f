/*
 * Models one column of a column grid: name, caption, attribute path, width, editing, tooltip, and
 * an aggregate function with its own caption and formatting. Values live in UndoAware fields owned
 * by the column. The constructor then creates the owned Text and FormattingInfo objects through
 * their setters so that each points back to the column. Caption and AggregateCaption give the
 * current-language text, or an empty string when the Text is null. SetAttributePathAndUpdateLabel
 * ties the chosen attribute to the column's caption.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids
{
	/// <summary>
	/// A column of a column grid: it shows one attribute (of the grid's entity, or reached over
	/// associations) of each row, under its caption, with an optional aggregate below the rows.
	/// </summary>
	[ModelClass("Forms", "GridColumn", SdkName = "Pages$GridColumn")]
	[SelectableElement]
	public sealed class GridColumn : FormsElement<ColumnGrid>, INamedElement, IColumn
	{
		/// <summary>
		/// Width a new column starts with.
		/// </summary>
		public const int DEFAULT_WIDTH = 100;

		private readonly UndoAware<string> _name;
		private readonly UndoAware<Text> _captionText;
		private readonly UndoAware<AttributePath> _attributePath;
		private readonly UndoAware<int> _width;
		private readonly UndoAware<bool> _editable;
		private readonly UndoAware<bool> _showTooltip;
		private readonly UndoAware<AggregateFunction> _aggregateFunction;
		private readonly UndoAware<Text> _aggregateCaptionText;
		private readonly UndoAware<FormattingInfo> _formattingInfo;

		/// <summary>
		/// The fields must exist before the owned objects are assigned below, because the setters
		/// write through them.
		/// </summary>
		public GridColumn(ColumnGrid container) : base(container)
		{
			_name = new UndoAware<string>(this, "");
			_captionText = new UndoAware<Text>(this, null);
			_attributePath = new UndoAware<AttributePath>(this, null);
			_width = new UndoAware<int>(this, DEFAULT_WIDTH);
			_editable = new UndoAware<bool>(this, false);
			_showTooltip = new UndoAware<bool>(this, false);
			_aggregateFunction = new UndoAware<AggregateFunction>(this, AggregateFunction.None);
			_aggregateCaptionText = new UndoAware<Text>(this, null);
			_formattingInfo = new UndoAware<FormattingInfo>(this, null);
			// Going through the setters sets each new object's Container to this column.
			CaptionText = new Text(this);
			AggregateCaptionText = new Text(this);
			FormattingInfo = new FormattingInfo(this);
		}

		[ModelProperty("Name", RetentionType.Model, SdkName = "name", IsPublic = true)]
		public string Name
		{
			get { return _name.Value; }
			set { _name.Value = value; }
		}

		[ModelProperty("Caption", RetentionType.Owned, SdkName = "caption", IsPublic = true)]
		public Text CaptionText
		{
			get { return _captionText.Value; }
			set
			{
				_captionText.Value = value;
				if (value != null)
					value.Container = this;
			}
		}

		/// <summary>
		/// The caption in the current language.
		/// </summary>
		public string Caption => CaptionText?.CurrentText ?? "";

		/// <summary>
		/// Optional: the path may be null, and callers resolve it against the column when they need
		/// the attribute.
		/// </summary>
		[ModelProperty("AttributePath", RetentionType.Model, SdkName = "attributeRef", Optional = true)]
		public AttributePath AttributePath
		{
			get { return _attributePath.Value; }
			set { _attributePath.Value = value; }
		}

		[ModelProperty("Width", RetentionType.Persistent, SdkName = "width", IsPublic = true)]
		public int Width
		{
			get { return _width.Value; }
			set { _width.Value = value; }
		}

		[ModelProperty("Editable", RetentionType.Persistent, SdkName = "editable", IsPublic = true)]
		public bool Editable
		{
			get { return _editable.Value; }
			set { _editable.Value = value; }
		}

		[ModelProperty("ShowTooltip", RetentionType.Persistent, SdkName = "showTooltip", IsPublic = true)]
		public bool ShowTooltip
		{
			get { return _showTooltip.Value; }
			set { _showTooltip.Value = value; }
		}

		[ModelProperty("AggregateFunction", RetentionType.Persistent, SdkName = "aggregateFunction", IsPublic = true)]
		public AggregateFunction AggregateFunction
		{
			get { return _aggregateFunction.Value; }
			set { _aggregateFunction.Value = value; }
		}

		[ModelProperty("AggregateCaption", RetentionType.Owned, SdkName = "aggregateCaption", IsPublic = true)]
		public Text AggregateCaptionText
		{
			get { return _aggregateCaptionText.Value; }
			set
			{
				_aggregateCaptionText.Value = value;
				if (value != null)
					value.Container = this;
			}
		}

		/// <summary>
		/// The caption of the aggregate in the current language.
		/// </summary>
		public string AggregateCaption => AggregateCaptionText?.CurrentText ?? "";

		[ModelProperty("FormattingInfo", RetentionType.Owned, SdkName = "formattingInfo")]
		public FormattingInfo FormattingInfo
		{
			get { return _formattingInfo.Value; }
			set
			{
				_formattingInfo.Value = value;
				if (value != null)
					value.Container = this;
			}
		}

		public string GetNamePrefix() => "column";

		/// <summary>
		/// Points the column at the attribute and captions it with the attribute's name.
		/// </summary>
		public void SetAttributePathAndUpdateLabel(AttributePath attributePath, string languageCode)
		{
			// The path is always stored, even when it is null or no longer resolves. The caption
			// changes only when the path resolves to an attribute.
			AttributePath = attributePath;
			var attribute = attributePath?.Resolve(this);
			if (attribute == null)
				return;
			// The caption may have been set to null, so it is recreated before writing into it.
			if (CaptionText == null)
				CaptionText = new Text(this);
			// Only the text for languageCode is replaced, with the attribute's name run through
			// DeCamelCase; other languages keep their captions.
			CaptionText.Set(languageCode, attribute.Name.DeCamelCase());
		}

		public override string GetHelpPageName() => "data-grid";
	}
}
