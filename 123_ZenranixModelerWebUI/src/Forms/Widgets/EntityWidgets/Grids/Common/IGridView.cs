using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common
{
  /// <summary>
  /// Common interface for grid widget views
  /// </summary>
  public interface IGridView : IFormsContainerView, IConnectorTarget, IDragDropTarget, IWidgetView
  {
    /// <summary>
    /// Grid element shown by this view.
    /// </summary>
    Grid Grid { get; }
  }
}
