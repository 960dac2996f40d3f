/*
 * Base class for fluent form elements: TSpec is the concrete subclass, so each setter returns this
 * cast to TSpec and calls can be chained. By default, width is fixed and UpdateControl does
 * nothing.
 */
using Zenranix.Common;
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.UIFramework
{
	public abstract class FluentFormElement<TSpec> : FormElement
		where TSpec : FluentFormElement<TSpec>
	{
		internal override bool HasDynamicWidth
		{
			get { return false; }
		}

		internal override void UpdateControl(IUIFrameworkControlInner propertiesControl, Control control, FormElement oldElement)
		{
		}

		public TSpec Margin(int all)
		{
			return Margin(all, all, all, all);
		}

		/// <summary>
		/// Sets the margin.
		///
		/// A null value leaves the currently configured value.
		/// By default, margins are top 2 and bottom 2.
		/// </summary>
		public TSpec Margin(int? top = null, int? right = null, int? bottom = null, int? left = null)
		{
			// Eto's Padding takes left, top, right, bottom, so the arguments are reordered; e.g.
			// Margin(top: 5) on the default (0, 2, 0, 2) yields left 0, top 5, right 0, bottom 2.
			Padding currentMargins = base.Margin;
			base.Margin = new Padding(
				left.GetValueOrDefault(currentMargins.Left),
				top.GetValueOrDefault(currentMargins.Top),
				right.GetValueOrDefault(currentMargins.Right),
				bottom.GetValueOrDefault(currentMargins.Bottom)
			);
			return (TSpec) this;
		}

		public TSpec WithTarget(Target target)
		{
			Target = target;
			return (TSpec) this;
		}
	}
}
