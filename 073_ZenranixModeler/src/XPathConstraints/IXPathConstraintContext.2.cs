/*
 * Context used when checking XPath constraints. It gives the target entity, available variables
 * and three flags for current object, token limits and associations, and it extends the expression
 * context.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Projects;
using System.Collections.Generic;

namespace Zenranix.Modeler.XPathConstraints
{
  public interface IXPathConstraintContext :
    IExpressionContext<Expr>,
    IHasContext
  {
    bool AllowCurrentObject { get; }

    bool LimitTokens { get; }

    bool AllowAssociations { get; }

    IEntity Entity { get; }

    IEnumerable<XPathVariable> Variables { get; }

    /// <summary>
    /// Pure: returns a context for another entity and leaves this one unchanged.
    /// </summary>
    [Pure]
    IXPathConstraintContext WithEntity(IEntity newEntity);
  }
}
