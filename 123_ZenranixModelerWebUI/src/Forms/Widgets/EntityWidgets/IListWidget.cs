/*
 * A widget that is also an entity container and exposes its data source.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets
{
	public interface IListWidget : IWidget, IEntityContainer
	{
		DataSource DataSource { get; }
	}
}
