using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.ControlBars
{
	/// <summary>
	/// Base of the control bars of data views and grids: the ordered buttons (items) of the bar,
	/// owned by it, and the checks that run on each of them.
	/// </summary>
	public abstract class ControlBar<TContainer> : FormsElement<TContainer>, IControlBar
		where TContainer : class, IFormsElementContainer
	{
		/// <summary>
		/// The items of the bar; the older control bars name this list Buttons.
		/// </summary>
		protected readonly UndoAwareList<ControlBarItem> buttons;

		protected ControlBar(TContainer container)
			: base(container)
		{
			buttons = new UndoAwareList<ControlBarItem>(this);
		}

		[ModelProperty("Items", RetentionType.Embedded, SdkName = "items")]
		public IList<ControlBarItem> Items => buttons;

		IEnumerable<ControlBarItem> IControlBar.Items => buttons;

		public void AddItem(ControlBarItem item)
		{
			buttons.Add(item);
		}

		public bool InsertItem(int index, ControlBarItem item)
		{
			return InsertButton(index, item);
		}

		/// <summary>
		/// Inserts the button at the index when the index lies within the bar (true); otherwise the
		/// button is added at the end (false).
		/// </summary>
		public virtual bool InsertButton(int index, ControlBarItem button)
		{
			if (index >= 0 && index <= buttons.Count)
			{
				buttons.Insert(index, button);
				return true;
			}
			buttons.Add(button);
			return false;
		}

		public int RemoveAll(Predicate<ControlBarItem> match)
		{
			return ListUtil.RemoveAll(buttons, match);
		}

		public virtual void ClearButtons()
		{
			buttons.Clear();
		}

		public virtual void RemoveChild(IFormsElement child)
		{
			buttons.Remove((ControlBarItem)child);
		}

		internal virtual void Check(IProblems problems)
		{
			foreach (var button in buttons)
			{
				button.Check(problems);
			}
		}
	}
}
