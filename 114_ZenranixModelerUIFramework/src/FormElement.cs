using System;
using System.Collections.Generic;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Eto.Drawing;

namespace Zenranix.Modeler.UIFramework
{
	public abstract class FormElement
	{
		public Target Target { get; set; }

		/// <summary>
		/// Set in <see cref="PropertiesControl"/> when this element is displayed. Null if not displayed.
		/// </summary>
		internal Control CachedControl { get; set; }

		/// <summary>
		/// Defaults to top 2 and bottom 2 with no side margins.
		/// </summary>
		internal Padding Margin { get; set; }

		protected FormElement()
		{
			Target = Target.Both;
			Margin = new Padding(0, 2, 0, 2);
		}

		internal virtual bool StretchVertically
		{
			get { return false; }
		}

		internal abstract bool HasDynamicWidth { get; }

		internal abstract bool IsResizable { get; }

		public abstract IEnumerable<IGroup> Groups { get; }

		/// <summary>
		/// Skips this element and all of its children when its target shares no flag with the
		/// requested target.
		/// </summary>
		internal void ForEach<T>(Target target, Action<T> action, bool applyParentFirst, bool onlyVisibleElements = false)
			where T : class
		{
			if ((Target & target) == 0)
			{
				return;
			}

			// applyParentFirst chooses pre-order or post-order traversal; the action runs only on
			// elements that are of type T.
			if (applyParentFirst)
			{
				ApplyToParent(target, action, applyParentFirst, onlyVisibleElements);
				PropagateToChildren(target, action, applyParentFirst, onlyVisibleElements);
			}
			else
			{
				PropagateToChildren(target, action, applyParentFirst, onlyVisibleElements);
				ApplyToParent(target, action, applyParentFirst, onlyVisibleElements);
			}
		}

		private void PropagateToChildren<C>(Target target, Action<C> action, bool applyParentFirst, bool onlyVisibleElements)
			where C : class
		{
			// With onlyVisibleElements, a tab control yields only its selected page.
			foreach (FormElement element in onlyVisibleElements
				? this.GetVisibleChildElements()
				: this.GetChildElements())
			{
				element.ForEach(target, action, applyParentFirst, onlyVisibleElements);
			}
		}

		private void ApplyToParent<C>(Target target, Action<C> action, bool applyParentFirst, bool onlyVisibleElements)
			where C : class
		{
			var parent = this as C;
			if (parent != null)
			{
				action(parent);
			}
		}

		/// <summary>
		/// Determine if the formElements are equivalent to each other,
		/// for example "property with name abc is modified to set setter foo" is equivalent to "property with name abc is modified to set setter bar".
		/// However, "property with name abc is a string" is not equivalent to "property with name abc is an enum".
		/// This is used to determine if a single form element can be patched as opposed to rebuilding the entire form.
		/// </summary>
		internal abstract bool IsEquivalentTo(FormElement that);

		internal virtual void CommitEdit() { }

		public virtual void Check(List<LocalizableString> errors) { }

		internal abstract Control CreateControl(IUIFrameworkControlInner propertiesControl);

		internal abstract void UpdateControl(IUIFrameworkControlInner propertiesControl, Control control, [CanBeNull] FormElement oldElement);

		internal virtual void DisposeFormElement(Control control)
		{
		}

		/// <summary>
		/// Call this function when disposing of a FormElement or a Control.
		/// </summary>
		internal virtual void DisposeControl(Control control)
		{
			// Disposal is deferred through ControlUtil, so the control stays alive briefly after
			// this returns.
			ControlUtil.DisposeControls(new[] {control});
		}
	}
}
