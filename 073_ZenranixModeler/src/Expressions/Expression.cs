/*
 * Abstract root of every expression node, a document object with a container. Subclasses inherit
 * the help page name expressions.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Expressions {
  [ModelClass("Expressions", "Expression", SdkName = "Expressions$Expression")]
  public abstract class Expression : DocumentObject<IDocumentObject> {
    protected Expression(IDocumentObject container) : base(container) {
    }

    public override string GetHelpPageName() {
      return "expressions";
    }
  }
}
