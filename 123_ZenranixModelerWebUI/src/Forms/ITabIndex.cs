using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.WebUI.Forms
{
    /// <summary>
    /// Defines properties that are common to widgets and custom controls that have a tab index.
    /// </summary>
    public interface ITabIndex : IDocumentObject
    {
        /// <summary>
        /// Position in the keyboard tab order. It is only read through this interface.
        /// </summary>
        int TabIndex { get; }
    }
}
