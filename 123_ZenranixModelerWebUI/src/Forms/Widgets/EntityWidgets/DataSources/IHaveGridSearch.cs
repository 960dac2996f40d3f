/*
 * A search bar holder for entity widgets that also acts as an entity container, a document object
 * of an entity widget, and a forms element container.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources
{
	public interface IHaveGridSearch : IEntityContainer, IDocumentObject<EntityWidget>, IFormsElementContainer
	{
		SearchBar Search { get; }
	}
}
