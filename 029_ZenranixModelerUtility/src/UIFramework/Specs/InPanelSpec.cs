/*
 * Base for elements whose real control sits inside a transparent Panel. CreateControl builds the
 * panel and places the inner control at the indent. Width 0 means stretch to the panel's right
 * edge with right anchoring, and any other value gives a fixed width. UpdateControl refreshes the
 * inner control and reports its Bottom as the panel's required height. The fluent setters return
 * the derived type through This, so calls chain.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Utility.Forms;

namespace Zenranix.Modeler.Utility.UIFramework.Specs
{
	public abstract class InPanelSpec<This> : FormElement where This : InPanelSpec<This>
	{
		internal DynamicWidth Indent { get; set; }
		protected int width;

		protected InPanelSpec()
		{
			// The indent defaults to an absolute 0.
			Indent = new AbsoluteWidth(0);
		}

		internal abstract Control CreateInnerControl(IPropertiesControl propertiesControl);
		protected abstract void UpdateInnerControl(Control innerControl);

		#region Overrides of Control

		internal sealed override Control CreateControl(IPropertiesControl propertiesControl)
		{
			var panel = new Panel();
			var innerControl = CreateInnerControl(propertiesControl);
			innerControl.Top = 0;
			panel.Width = 400;
			innerControl.Left = Indent.GetWidth(propertiesControl);
			// Example: with indent 20 and width 0 the inner width is 400 - 20 = 380. With width
			// 150 it is 150.
			innerControl.Width = width == 0 ? panel.Width - innerControl.Left : width;
			panel.BackColor = Color.Transparent;
			if (width == 0)
				innerControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			else
				innerControl.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			panel.Controls.Add(innerControl);
			return panel;
		}

		internal virtual bool IsEquivalentTo(This other)
		{
			return
				width == other.width &&
				other.Indent.Equals(Indent);
		}

		internal sealed override int UpdateControl(IPropertiesControl propertiesControl, Control control, FormElement oldElement)
		{
			var panel = (Panel)control;
			// Relies on the inner control being at index 0, as the only child added by
			// CreateControl.
			var innerControl = panel.Controls[0];
			UpdateInnerControl(innerControl);
			// Top is 0, so Bottom equals the inner control's height, and the panel is sized to fit
			// it.
			return innerControl.Bottom;
		}

		#endregion

		public This IndentControlMargin()
		{
			Indent = new ControlMarginWidth();
			return (This)this;
		}

		internal override void ApplyResizable()
		{
			if (!IsResizable)
				return;
			var innerControl = GetCachedInnerControl();
			if (innerControl.Anchor != (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right))
				innerControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			// Extends the inner control so its bottom meets the panel's after relayout has grown
			// the panel. For example, a panel height of 200 and an inner bottom of 150 add 50.
			if (innerControl.Bottom != CachedControl.Height)
				innerControl.Height += CachedControl.Height - innerControl.Bottom;
		}

		protected Control GetCachedInnerControl()
		{
			return CachedControl.Controls[0];
		}

		public This Width(int width)
		{
			this.width = width;
			return (This)this;
		}
	}
}
