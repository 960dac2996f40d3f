/*
 * Supplies the view content for catalog connector data by returning one stored control.
 */
using Eto.Forms;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
    [Service]
    public class CatalogConnectorContentProvider : BaseConnectorContentProvider<CatalogConnectorData>
    {
        private readonly Control control;

        /// <summary>
        /// The data argument is not read, so every call returns the same control instance.
        /// </summary>
        protected override Control GetContent(CatalogConnectorData data)
        {
            return control;
        }
    }
}
