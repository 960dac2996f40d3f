/*
 * Model element that combines document, undo, storage, help-page and context roles, and produces a
 * concrete XPathConstraintContext rather than the interface.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.XPathConstraints
{
  public interface IXPathConstraintContextProvider : IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, IElement
  {
    XPathConstraintContext GetXPathConstraintContext();
  }
}
