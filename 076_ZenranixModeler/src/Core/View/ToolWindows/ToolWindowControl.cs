/*
 * Serves as the base control for dockable tool-window content. It keeps visibility in its own
 * field without calling the base property, and raises VisibilityChanged on every assignment, even
 * when the value is unchanged.
 */
using System;
using System.ComponentModel;
using Zenranix.Modeler.Core.View.MainWindow;
using Eto.Forms;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	public class ToolWindowControl : ErrorContentControl, IDockableWindowContent, IBindable
	{
		private bool visible;

		public event Action VisibilityChanged;

		public virtual void OnToolWindowClosing(CancelEventArgs cancelEventArgs)
		{ }

		public override bool Visible
		{
			get { return this.visible;}
			set
			{
				this.visible = value;
				this.VisibilityChanged?.Invoke();
			}
		}
	}
}
