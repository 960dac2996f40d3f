/*
 * Contract for a forms view that wraps a single forms element and can list the widgets it
 * contains, while also acting as a describable view with a help page name.
 */
namespace Zenranix.Modeler.WebUI.Forms
{
	using System.Collections.Generic;
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.FormEditorControls;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.WebUI.Forms.Elements;
	using Zenranix.Modeler.WebUI.Forms.Widgets;

	public interface IHasElement : IFormsView, IView, IDescribable, IHelpPageNameProvider
	{
		IFormsElement Element { get; }

		IEnumerable<Widget> GetContainedWidgets();
	}
}
