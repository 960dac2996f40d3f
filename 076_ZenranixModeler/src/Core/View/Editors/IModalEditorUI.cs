using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core.View.Editors
{
    /// <summary>
    /// Defines a modal editor UI which is able to show a full property panel and take over editing of the selected document
    /// until dismissed.
    /// </summary>
    public interface IModalEditorUI
    {
        /// <summary>
        /// Shows a modal editor based on a given properties spec.
        /// </summary>
        bool ShowModalEditor(IDocument document, IModalPropertiesSpec propertiesSpec, FocusInfo focusInfo);
    }
}
