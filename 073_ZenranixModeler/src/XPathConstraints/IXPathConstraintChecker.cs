using Zenranix.Modeler.Utility.Expressions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.XPathConstraints
{
    /// <summary>
    /// For xpath constraints text validation
    /// </summary>
    [RegisterAll]
    public interface IXPathConstraintChecker
    {
        /// <summary>
        /// Reports problems by adding them to errors instead of returning them.
        /// </summary>
        void Check(XPathConstraint constraint, IXPathConstraintContext context, ErrorCollection errors);
    }
}
