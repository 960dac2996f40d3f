using System;
using System.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
	/// <summary>
	/// Provider for action button in button toolbar. It tells whether to show the action button, how to create it and
	/// whether it should be parameterized after creation.
	/// </summary>
	[RegisterAll]
	public interface IActionButtonToolbarProvider
	{
		/// <summary>
		/// The type of the action this button represents.
		/// </summary>
		Type ActionType { get; }

		/// <summary>
		/// Weight of the action button in the toolbar. Relative weights between actions determine their order.
		/// </summary>
		int Weight { get; }

		/// <summary>
		/// Caption of the action button in the toolbar.
		/// </summary>
		string ToolboxCaption { get; }

		/// <summary>
		/// Icon of the action button in the toolbar.
		/// </summary>
		Image LegacyIcon { get; }

		/// <summary>
		/// Icon of the action button in the toolbar.
		/// </summary>
		Eto.Drawing.Image Icon { get; }

		/// <summary>
		/// Whether to show the action button, given the container where it should be created and the parameter
		/// that determines the type of action button.
		/// </summary>
		/// <remarks>
		/// Also asks parameter to create action button, in case sub items are present within the parameter, which call into this method as well.
		/// </remarks>
		bool CanCreateFor(IFormBase form, IDocumentObject documentObject);

		/// <summary>
		/// Creates the action button in the given container, of type given by <paramref name="documentObject"/>.
		/// </summary>
		/// <returns>The created action button</returns>
		/// <remarks>
		/// Also asks parameter to create action button, in case sub items are present within the parameter, which call into this method as well.
		/// </remarks>
		ActionButton CreateButton(IWidgetContainer container, [CanBeNull] IDocumentObject documentObject);

		/// <summary>
		/// Whether to parameterize the action button after creation or not
		/// </summary>
		bool Parameterize(ActionButton button);
	}
}
