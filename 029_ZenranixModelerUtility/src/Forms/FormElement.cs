/*
 * Abstract base for the nodes of a form tree. Each node has a Target mask that decides which walks
 * include it, exposes its children for recursive traversal, and creates and then updates a
 * WinForms control whose required height it reports. Derived types decide whether they are
 * resizable and when they are equivalent to an older node, which lets an existing control be
 * reused.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility.Forms
{
	public abstract class FormElement : IHasChildren
	{
		public abstract IEnumerable<IHasChildren> Children { get; }
		internal const int CONTROL_PADDING = 6;

		internal Target Target { get; set; }

		protected FormElement()
		{
			Target = Target.Both;
		}

		internal abstract bool IsResizable { get; }

		internal virtual bool CanGrowVertically
		{
			get { return false; }
		}

		internal abstract bool IsEquivalentTo(FormElement that);

		internal abstract Control CreateControl(IPropertiesControl propertiesControl);

		/// <summary>
		/// Returns the height the control needs, which GroupBase.FillControls then assigns.
		/// oldElement is null when the control was just created.
		/// </summary>
		internal abstract int UpdateControl(IPropertiesControl propertiesControl, Control control, [CanBeNull] FormElement oldElement);

		internal void ForEach<T>(Target target, Action<T> action) where T: class
		{
			// If this node's Target does not overlap the requested one, the node and its whole
			// subtree are skipped, not only the node itself.
			if((Target & target) == Target.None)
				return;
			var that = this as T;
			if(that != null)
				action(that);
			foreach(var child in Children)
				child.ForEach(target, action);
		}

		internal abstract void ApplyResizable();

		internal Control CachedControl { get; set; }

		internal virtual void CommitEdit()
		{
		}

		protected internal Action<Control> InitControlAction { get; private set; }

		public virtual void InitControl(Action<Control> initControl)
		{
			InitControlAction = initControl;
		}

		public virtual void Check(List<string> errors) { }
	}
}
