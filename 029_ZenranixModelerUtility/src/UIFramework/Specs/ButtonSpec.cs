/*
 * Form element that shows a push button inside the InPanelSpec panel. A click runs the supplied
 * action, then asks the properties control to rebuild so the action's changes appear. Equivalence
 * compares caption, height, icon, click delegate and the base width and indent, which lets
 * FillControls reuse the button. Caption and enabled state are refreshed on every update.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Utility.Forms;

namespace Zenranix.Modeler.Utility.UIFramework.Specs
{
	public class ButtonSpec : InPanelSpec<ButtonSpec>
	{
		private readonly string name;
		private readonly Action onClick;
		private readonly int height;
		private readonly Image icon;
		private bool editable = true;

		public ButtonSpec(string name, Action onClick, int height = 23, Image icon = null)
		{
			this.onClick = onClick;
			this.height = height;
			this.icon = icon;
			this.name = name;
		}

		internal override bool IsResizable
		{
			get { return false; }
		}

		public override IEnumerable<IHasChildren> Children
		{
			get
			{
				// A button has no children, so tree walks stop here.
				return new IHasChildren[0];
			}
		}

		internal override bool IsEquivalentTo(FormElement that)
		{
			var spec = that as ButtonSpec;
			if (spec == null)
				return false;
			return IsEquivalentTo(spec);
		}

		internal override Control CreateInnerControl(IPropertiesControl propertiesControl)
		{
			var button = new Button();
			button.Height = height;
			// This width is overwritten by InPanelSpec.CreateControl, which sets it to the
			// indent-adjusted or fixed width.
			button.Width = 100;
			button.Click += delegate
			{
				onClick();
				propertiesControl.RebuildContents();
			};
			button.Image = icon;
			button.TextImageRelation = TextImageRelation.ImageBeforeText;
			if (icon != null)
				button.TextAlign = ContentAlignment.MiddleRight;
			return button;
		}

		internal override bool IsEquivalentTo(ButtonSpec other)
		{
			return base.IsEquivalentTo(other) &&
				name == other.name &&
				height == other.height &&
				icon == other.icon &&
				FuncUtil.CompareDelegates(onClick, other.onClick);
		}

		protected override void UpdateInnerControl(Control innerControl)
		{
			var button = (Button)innerControl;
			if (button.Text != name)
				button.Text = name;
			// editable is not part of equivalence, so toggling it keeps the reused button and only
			// changes Enabled.
			if (button.Enabled != editable)
				button.Enabled = editable;
		}

		/// <summary>
		/// The button is never resizable, so there is nothing to stretch.
		/// </summary>
		internal override void ApplyResizable()
		{
		}

		public ButtonSpec Editable(bool editable = true)
		{
			this.editable = editable;
			return this;
		}
	}
}
