/*
 * Defines one column of a basic report grid: a translatable caption, the data set column it shows,
 * a relative width, an alignment and a format. The values are held in undo-aware fields, so edits
 * pass through the undo system. Visibility has no stored field of its own. Hiding a column sets
 * its width to zero, showing it sets the width to 10, and then every column in the owning report
 * is rescaled so the widths add up to 100.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.BasicReports
{
	[ModelClass("Reports", "BasicReportColumn", SdkName = "Reports$BasicReportColumn")]
	[SelectableElement]
	public sealed class BasicReportColumn : DocumentObject<BasicReport>, IColumn, IFormsElement
	{
		[ModelProperty("Caption", RetentionType.ModelOnly, SdkName = "caption")]
		public Text CaptionText
		{
			get
			{
				return captionText;
			}
			// Setting the text also makes this column its container, so the caption stays owned by
			// the column it labels.
			private set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				captionText = value;
				value.Container = this;
			}
		}

		public string Caption
		{
			get
			{
				return captionText.CurrentText;
			}
			// The change runs inside UndoManager.PropDo under the name "caption", so it can be
			// undone as one step.
			set
			{
				UndoManager.PropDo(this, "caption", delegate
				{
					captionText.CurrentText = value;
				});
			}
		}

		[ModelProperty("DataSetColumnName", RetentionType.ModelOnly, SdkName = "dataSetColumnName")]
		public string DataSetColumnName
		{
			get
			{
				return _dataSetColumnName.Value;
			}
			set
			{
				_dataSetColumnName.Value = value;
			}
		}

		/// <summary>
		/// This gives -1 while the column is not in its report's Columns list.
		/// </summary>
		public int Index => base.Container.Columns.IndexOf(this);

		/// <summary>
		/// The value is stored as the model property "Weight". It is a relative share rather than a
		/// fixed size, because RedistributeWeight rescales all widths to add up to 100.
		/// </summary>
		[ModelProperty("Weight", RetentionType.ModelOnly, SdkName = "width")]
		public int Width
		{
			get
			{
				return _width.Value;
			}
			set
			{
				_width.Value = value;
			}
		}

		public bool Visible
		{
			get
			{
				// A column that is not in the list counts as visible. Otherwise only a width of
				// zero hides it.
				int index = base.Container.Columns.IndexOf(this);
				return index < 0 || base.Container.Columns[index].Width > 0;
			}
			set
			{
				// The index is read once, before the undo delegate runs, and the delegate writes
				// through that index. For example, widths 50, 50 with the second hidden become 50,
				// 0, which rescale to 100, 0. Showing it again gives 100, 10, which rescale to 90,
				// 10.
				int myIndex = base.Container.Columns.IndexOf(this);
				if (myIndex >= 0)
				{
					UndoManager.PropDo(this, "visible", delegate
					{
						base.Container.Columns[myIndex].Width = (value ? 10 : 0);
						RedistributeWeight(base.Container.Columns);
					});
				}
			}
		}

		[ModelProperty("Alignment", RetentionType.ModelOnly, SdkName = "alignment")]
		public AlignmentEnum Alignment
		{
			get
			{
				return _alignment.Value;
			}
			set
			{
				_alignment.Value = value;
			}
		}

		[ModelProperty("Format", RetentionType.ModelOnly, SdkName = "format")]
		public ColumnFormat Format
		{
			get
			{
				return _format.Value;
			}
			set
			{
				_format.Value = value;
			}
		}

		public const string DEFAULT_DATA_SET_COLUMN_NAME = "";

		public const int DEFAULT_WIDTH = 1;

		public const AlignmentEnum DEFAULT_ALIGNMENT = AlignmentEnum.Left;

		public const ColumnFormat DEFAULT_FORMAT = ColumnFormat.Default;

		private Text captionText;

		private readonly UndoAware<string> _dataSetColumnName;

		private readonly UndoAware<int> _width;

		private readonly UndoAware<AlignmentEnum> _alignment;

		private readonly UndoAware<ColumnFormat> _format;

		public BasicReportColumn(BasicReport container, string caption, string languageCode)
			: this(container)
		{
			// The starting width is the integer average of the existing column widths, so a new
			// column fits their scale. For example, widths 30 and 50 give 40, and an empty or
			// missing report gives 1.
			UndoManager.JustDo(this, delegate
			{
				captionText.Set(languageCode, caption);
				Width = ((container == null || container.Columns.Count == 0) ? 1 : (container.Columns.Select((BasicReportColumn c) => c.Width).Sum() / container.Columns.Count));
			});
		}

		private static void RedistributeWeight(IList<BasicReportColumn> columns)
		{
			int totalWidth = 0;
			foreach (BasicReportColumn column in columns)
			{
				totalWidth += column.Width;
			}
			// A total of zero leaves every width as it is. This check also keeps the search below
			// from running past the front of the list.
			if (totalWidth != 0)
			{
				double scale = 100.0 / totalWidth;
				int remaining = 100;
				int lastIndex = columns.Count - 1;
				// The last column with a non-zero width takes the rounding remainder, so hidden
				// trailing columns stay at zero.
				while (columns[lastIndex].Width == 0)
				{
					lastIndex--;
				}
				for (int i = 0; i < columns.Count; i++)
				{
					// Each scaled width is truncated, so the last non-zero column takes whatever
					// remains, which keeps the sum at 100. For example, widths 0, 30, 50 give a
					// scale of 1.25, producing 0, 37 and then 100 - 37 = 63.
					if (i == lastIndex)
					{
						columns[i].Width = remaining;
						continue;
					}
					columns[i].Width = (int)(columns[i].Width * scale);
					remaining -= columns[i].Width;
				}
			}
		}

		IFormsElementContainer IFormsElement.Container
		{
			get
			{
				return base.Container;
			}
			set
			{
				base.Container = (BasicReport)value;
			}
		}

		public BasicReportColumn(BasicReport container)
			: base(container)
		{
			captionText = new Text(this);
			_dataSetColumnName = new UndoAware<string>(this, "");
			_width = new UndoAware<int>(this, 1);
			_alignment = new UndoAware<AlignmentEnum>(this, AlignmentEnum.Left);
			_format = new UndoAware<ColumnFormat>(this, ColumnFormat.Default);
		}

		/// <summary>
		/// The caption is registered so text tools can find it, as long as it is present.
		/// </summary>
		public void CollectTexts(TextOccurrences occurrences)
		{
			if (CaptionText != null)
			{
				occurrences.AddOccurrence(this, CaptionText);
			}
		}

		public override string GetHelpPageName()
		{
			return "report-grid";
		}
	}
}
