/*
 * Registers this form for GridControlBar through the Form attribute; it shows no fields beyond the
 * empty base form and reports itself as Eto-converted.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View;
using Zenranix.Modeler.Core.View.FormRegistry;
using System.Windows.Forms;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars
{
	[Form(typeof(GridControlBar))]
	class GridControlBarForm : EmptyDocumentObjectForm<GridControlBar>
	{
		public GridControlBarForm(GridControlBar element) : base(element)
		{
		}

		public bool IsEtoConverted
		{
			get { return true; }
		}
	}
}
