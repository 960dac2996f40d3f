/*
 * Turns a caller-supplied control factory into a form element. CreateInnerControl builds the
 * control and applies the optional fixed height to an Eto or a WinForms control. A control that is
 * not an Eto control is wrapped in a NativeControlHost whose Tag keeps the original.
 * UpdateInnerControl and CommitEdit unwrap that control again and pass it to the update and commit
 * callbacks, which default to no-ops. The single Resizable flag drives resizing, dynamic width and
 * vertical stretch together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework
{
	public class CustomControlSpec<TControl> : InPanelSpec<CustomControlSpec<TControl>>
		where TControl : class
	{
		private readonly Func<TControl> createControl;
		private readonly Action<TControl> updateControl;
		private readonly Action<TControl> commitEdit;
		private int? height;
		private bool isResizable;

		public CustomControlSpec(
			Func<TControl> createControl,
			Action<TControl> updateControl = null,
			Action<TControl> commitEdit = null
		)
		{
			this.createControl = createControl;
			// A null callback is replaced by a no-op, so the later calls never need a null check.
			this.updateControl = updateControl ?? (_ => { });
			this.commitEdit = commitEdit ?? (_ => { });
			Target = Target.Form;
		}

		public CustomControlSpec<TControl> Height(int newHeight)
		{
			height = newHeight;
			return this;
		}

		public CustomControlSpec<TControl> Resizable(bool resizable = true)
		{
			isResizable = resizable;
			return this;
		}

		internal override bool IsResizable
		{
			get { return isResizable; }
		}

		internal override bool HasDynamicWidth
		{
			get { return isResizable; }
		}

		internal override bool StretchVertically
		{
			get { return isResizable; }
		}

		public override IEnumerable<IGroup> Groups
		{
			get { return Enumerable.Empty<IGroup>(); }
		}

		internal override void CommitEdit()
		{
			commitEdit(Unwrap(GetInnerControl()));
		}

		/// <summary>
		/// Height and all three delegates must match, so a spec built with a different factory or
		/// callback is not treated as equivalent to the old one.
		/// </summary>
		internal override bool IsEquivalentTo(CustomControlSpec<TControl> other)
		{
			return
				base.IsEquivalentTo(other) &&
				other.height.Equals(height) &&
				FuncUtil.CompareDelegates(other.createControl, createControl) &&
				FuncUtil.CompareDelegates(other.updateControl, updateControl) &&
				FuncUtil.CompareDelegates(other.commitEdit, commitEdit)
			;
		}

		internal override Control CreateInnerControl(IUIFrameworkControlInner uiFrameworkControl)
		{
			var control = createControl();
			// Height is applied only when it was set and the factory returned a control; a control
			// of any other type keeps its own height.
			if (control != null && height.HasValue)
			{
				if (control is Control etoControl)
					etoControl.Height = height.Value;
				else if (control is System.Windows.Forms.Control winFormsControl)
					winFormsControl.Height = height.Value;
			}

			// A WinForms user control (AddUserControl) is hosted in the Eto form as a native control.
			return control as Control ?? (control == null ? null : new NativeControlHost(control) { Tag = control });
		}

		internal override void UpdateInnerControl(IUIFrameworkControlInner propertiesControl, Control innerControl, FormElement oldElement)
		{
			updateControl(Unwrap(innerControl));
		}

		private static TControl Unwrap(Control control)
		{
			// Tries a direct cast first, then the host's Tag; if neither is a TControl, the
			// callbacks receive null.
			return control as TControl ?? (control as NativeControlHost)?.Tag as TControl;
		}
	}
}
