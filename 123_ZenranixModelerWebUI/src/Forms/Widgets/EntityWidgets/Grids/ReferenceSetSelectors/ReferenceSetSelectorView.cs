using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ReferenceSetSelectors
{
	/// <summary>
	/// Canvas view of a reference set selector: its control bar (add and remove buttons) and the
	/// columns of the associated objects.
	/// </summary>
	public class ReferenceSetSelectorView : ColumnGridView<ReferenceSetSelector>
	{
		public ReferenceSetSelectorView(IFormsContainerView container, ReferenceSetSelector widget)
			: base(container, widget)
		{
		}
	}
}
