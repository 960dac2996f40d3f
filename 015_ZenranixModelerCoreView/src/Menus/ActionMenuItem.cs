/*
 * A menu item built from a command that also raises mouse enter and leave events. One shared
 * callback object, returned for every instance, relays the handler's mouse notifications to the
 * specific item passed in, which then raises its own event.
 */
using System;
using Eto.Forms;

namespace Zenranix.Modeler.Core.View.Menus
{
	// Custom handler to allow hooking up to the Mouse events.
	[Eto.Handler(typeof(IHandler))]
	class ActionMenuItem : ButtonMenuItem
	{
		/// <summary>
		/// Both events start with an empty delegate, so the callback can invoke them directly with
		/// no null check even when nothing has subscribed.
		/// </summary>
		public event EventHandler<MouseEventArgs> MouseEnter = delegate { };
		public event EventHandler<MouseEventArgs> MouseLeave = delegate { };

		public ActionMenuItem(Command command): base(command)
		{
			
		}

		/// <summary>
		/// This is static because the callback holds no per-item state; each call receives the item
		/// it targets as an argument.
		/// </summary>
		private static readonly object callback = new Callback();

		protected override object GetCallback() => callback;

		/// <summary>
		/// These are the extra notifications a handler registered for this type can send, in
		/// addition to the base menu item callbacks.
		/// </summary>
		public new interface ICallback : MenuItem.ICallback
		{
			void OnMouseEnter(ActionMenuItem actionMenuItem, MouseEventArgs e);
			void OnMouseLeave(ActionMenuItem actionMenuItem, MouseEventArgs e);
		}

		protected new class Callback : MenuItem.Callback, ICallback
		{
			public void OnMouseEnter(ActionMenuItem actionMenuItem, MouseEventArgs e)
			{
				actionMenuItem.MouseEnter(actionMenuItem, e);
			}

			public void OnMouseLeave(ActionMenuItem actionMenuItem, MouseEventArgs e)
			{
				actionMenuItem.MouseLeave(actionMenuItem, e);
			}
		}
	}
}
