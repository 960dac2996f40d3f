namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons
{
	using System;
	using System.Drawing;
	using Zenranix.Modeler.WebUI.Forms.Common;
	using Zenranix.Modeler.WebUI.Forms.Elements;

	/// <summary>
	/// Canvas view of a button: the button is drawn with its caption and sits inline, beside the
	/// other inline widgets of its row.
	/// </summary>
	public abstract class ButtonView<TButton> : ConditionallyVisibleWidgetView<TButton>
		where TButton : Button
	{
		protected ButtonView(IFormsContainerView container, TButton widget)
			: base(container, widget)
		{
		}

		public override bool IsBlockLevelElement
		{
			get { return false; }
		}

		/// <summary>
		/// Built on each call, so size and paint always use the current caption.
		/// </summary>
		private ButtonConfig GetButtonConfig()
		{
			return new ButtonConfig { Text = Element.Caption?.Template ?? "" };
		}

		protected override Size CalculateContentSize(Graphics graphics, int maxWidth)
		{
			var size = FormsDraw.ComputeButtonSize(graphics, GetButtonConfig());
			// A long caption is clipped to the width offered; the height stays as measured.
			return new Size(Math.Min(size.Width, maxWidth), size.Height);
		}

		public override void Paint(Graphics graphics)
		{
			FormsDraw.DrawButton(graphics, InnerRectangle, GetButtonConfig());
			base.Paint(graphics);
		}
	}
}
