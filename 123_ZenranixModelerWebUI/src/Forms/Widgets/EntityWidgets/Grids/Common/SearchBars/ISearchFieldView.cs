/*
 * Form view that draws a search field and provides an undo manager.
 */
using System.Drawing;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars
{
	internal interface ISearchFieldView : IFormsView, IUndoManagerProvider
	{
		void DrawSearchField(Graphics graphics);
	}
}
