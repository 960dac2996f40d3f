/*
 * Base class for providers that build toolbar action buttons for one client action type T, where
 * ActionType reports typeof(T). CanCreateFor answers false unless a subclass overrides it. The
 * interface's Parameterize casts the button's action to T and hands it to the protected overload,
 * which accepts by default.
 */
#region

using System;
using System.Diagnostics.CodeAnalysis;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons;
using ClientAction = Zenranix.Modeler.WebUI.Forms.Actions.ClientAction;

#endregion

namespace Zenranix.Modeler.WebUI.Gui.Forms.Actions
{
	public abstract class ActionButtonToolbarProvider<T> : IActionButtonToolbarProvider where T : ClientAction
	{
		public Type ActionType { get { return typeof(T); } }
		public abstract int Weight { get; }
		public abstract string ToolboxCaption { get; }
		public abstract System.Drawing.Image LegacyIcon { get; }
		public abstract Image Icon { get; }

		public virtual bool CanCreateFor(IFormBase form, IDocumentObject documentObject)
		{
			return false;
		}

		public abstract ActionButton CreateButton(IWidgetContainer container, IDocumentObject documentObject);

		/// <summary>
		/// The cast throws InvalidCastException if the button holds an action that is not a T, so
		/// only buttons made for this provider's type should reach it.
		/// </summary>
		bool IActionButtonToolbarProvider.Parameterize(ActionButton button)
		{
			return Parameterize(button, (T)button.Action);
		}

		protected virtual bool Parameterize(ActionButton button, T action)
		{
			return true;
		}
	}
}
