using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework.Properties;

namespace Zenranix.Modeler.Core.View.Documents;

/// <summary>
/// Used to get the document object for the spec. Has dual meaning: used for finding the object that this form is modifying
/// and for dispatching Undo/Redo descriptors.
/// </summary>
public interface IDocumentObjectProperties : IPropertiesObject
{
    /// <summary>
    /// Must return the edited object, since undo and redo descriptors are dispatched to it.
    /// </summary>
    IDocumentObject GetDocumentObject();
}
