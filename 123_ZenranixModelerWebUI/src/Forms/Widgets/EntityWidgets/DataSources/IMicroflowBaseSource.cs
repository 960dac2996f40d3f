/*
 * Gives a microflow-based source object access to its data source container.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources
{
	public interface IMicroflowBaseSource : IDocumentObject
	{
		IDataSourceContainer Container { get; }
	}
}
