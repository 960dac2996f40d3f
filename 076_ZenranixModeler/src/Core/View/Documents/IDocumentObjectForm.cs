using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Windows;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Core.View.Documents
{
    /// <summary>
    /// Used to get the document object for the spec. Has dual meaning: used for finding the object that this form is modifying
    /// and for dispatching Undo/Redo descriptors.
    /// </summary>
    public interface IDocumentObjectForm
        : IFormSpec, IWindowProperties
    {
        IDocumentObject GetDocumentObject();

        /// <summary>
        /// Defaults to true, so forms show only the properties pane unless an implementation
        /// overrides it.
        /// </summary>
        public bool ShowOnlyPropertiesPane => true;
    }
}
