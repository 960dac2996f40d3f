using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Editors;

namespace Zenranix.Modeler.Core.View.Common
{
    /// <summary>
    /// Implement this interface for a custom editor
    /// </summary>
    public interface IExtensionDocumentViewProvider
    {
        /// <summary>
        /// Returns view for object type
        /// </summary>
        Option<INamedDocumentTypeView> GetTypeViewFor(Type documentType);

        /// <summary>
        /// Constructs an editor for this object
        /// </summary>
        Option<ITabbedEditor> CreateEditorFor(IDocument document);
    }
}
