/*
 * Models one column of a layout grid row: the widgets it holds, a main weight, separate tablet and
 * phone weights, and a CSS class and style. Each value sits in a field owned by the column. The
 * one-parameter constructor makes a column that is auto on every device. The other constructor
 * sets the main weight unless autoWeight is true, and tablet and phone always start as auto.
 * SetWeight routes a weight to the field for a device, and the Widget property gives a
 * single-widget view of the list.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.WebPageEditors;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutGrids
{
	/// <summary>
	/// One column of a layout grid row: its widgets and its weight (of 12) per device; a weight of
	/// -1 is an auto column.
	/// </summary>
	[ModelClass("Forms", "LayoutGridColumn")]
	public class LayoutGridColumn : FormsElement<LayoutGridRow>, IWidgetContainer
	{
		/// <summary>
		/// Marks a column as auto rather than sized by a weight.
		/// </summary>
		public const int AUTO_WEIGHT = -1;

		private readonly UndoAwareList<Widget> widgets;
		private readonly UndoAware<int> _weight;
		private readonly UndoAware<int> _tabletWeight;
		private readonly UndoAware<int> _phoneWeight;
		private readonly UndoAware<string> _class;
		private readonly UndoAware<string> _style;

		public LayoutGridColumn(LayoutGridRow container)
			: this(container, AUTO_WEIGHT, true)
		{
		}

		public LayoutGridColumn(LayoutGridRow container, int weight, bool autoWeight)
			: base(container)
		{
			widgets = new UndoAwareList<Widget>(this);
			// autoWeight wins over weight: (row, 6, true) still gives AUTO_WEIGHT.
			_weight = new UndoAware<int>(this, autoWeight ? AUTO_WEIGHT : weight);
			// Tablet and phone start as auto whatever the main weight is.
			_tabletWeight = new UndoAware<int>(this, AUTO_WEIGHT);
			_phoneWeight = new UndoAware<int>(this, AUTO_WEIGHT);
			// Class and style start from the same defaults as a widget's.
			_class = new UndoAware<string>(this, Widget.DEFAULT_CLASS);
			_style = new UndoAware<string>(this, Widget.DEFAULT_STYLE);
		}

		[ModelProperty("Widgets", RetentionType.Embedded)]
		public IList<Widget> Widgets => widgets;

		[ModelProperty("Weight", RetentionType.Default)]
		public int Weight
		{
			get { return _weight.Value; }
			set { _weight.Value = value; }
		}

		[ModelProperty("TabletWeight", RetentionType.Default)]
		public int TabletWeight
		{
			get { return _tabletWeight.Value; }
			set { _tabletWeight.Value = value; }
		}

		[ModelProperty("PhoneWeight", RetentionType.Default)]
		public int PhoneWeight
		{
			get { return _phoneWeight.Value; }
			set { _phoneWeight.Value = value; }
		}

		[ModelProperty("Class", RetentionType.Value)]
		public string Class
		{
			get { return _class.Value; }
			set { _class.Value = value; }
		}

		[ModelProperty("Style", RetentionType.Value)]
		public string Style
		{
			get { return _style.Value; }
			set { _style.Value = value; }
		}

		/// <summary>
		/// The column's first widget; setting it makes that widget the only one.
		/// </summary>
		public Widget Widget
		{
			get { return widgets.FirstOrDefault(); }
			set
			{
				// Setting null empties the column instead of passing null on.
				if (value == null)
					widgets.Clear();
				else
					ElementUtil.SetOnlyChild(this, widgets, value);
			}
		}

		public void SetWeight(DeviceType deviceType, int weight)
		{
			// Any device other than tablet or phone sets the main Weight.
			switch (deviceType)
			{
				case DeviceType.Tablet:
					TabletWeight = weight;
					break;
				case DeviceType.Phone:
					PhoneWeight = weight;
					break;
				default:
					Weight = weight;
					break;
			}
		}

		public void RemoveChild(IFormsElement child)
		{
			// The child must be a Widget; any other element makes the cast throw.
			widgets.Remove((Widget) child);
		}

		public void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
		{
			ElementUtil.ReplaceChild(this, widgets, child, replacements);
		}
	}
}
