/*
 * Designer view of a comparison search field in a search bar, drawing its input as a text box
 * labelled with the field's attribute path. It builds on the single search field view.
 */
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.SingleSearchFields;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.ComparisonSearchFields
{
	internal class ComparisonSearchFieldView : SingleSearchFieldView<ComparisonSearchField>
	{
		public ComparisonSearchFieldView(SearchBarView container, ComparisonSearchField element) : base(container, element)
		{
		}

		/// <summary>
		/// Copies the element through Replicator and wraps the copy in a new view in the same
		/// container.
		/// </summary>
		public override IMoveableView GetCopy()
		{
			return new ComparisonSearchFieldView(ContainerView, Replicator.MakeCopy(Element, null, typeof(SearchBar)));
		}

		protected override void DrawTextBox(Graphics graphics, Rectangle inputRect)
		{
			FormsDraw.DrawTextBox(graphics, inputRect, null, Element.AttributePath, EditableMode);
		}
	}
}
