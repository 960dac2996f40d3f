/*
 * RegisterAll checker that validates an XPath constraint in a context and reports into the given
 * ErrorCollection.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.XPathConstraints
{
  [RegisterAll]
  public interface IXPathConstraintChecker
  {
    void Check(
      XPathConstraint constraint,
      IXPathConstraintContext context,
      ErrorCollection errors);
  }
}
