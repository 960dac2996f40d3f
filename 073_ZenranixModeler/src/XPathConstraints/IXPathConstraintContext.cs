using System.Collections.Generic;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Texts;

namespace Zenranix.Modeler.XPathConstraints
{
    /// <summary>
    /// AllowCurrentObject and LimitTokens are read-only flags of the context. Variables lists what
    /// an expression may reference.
    /// </summary>
    public interface IXPathConstraintContext : IExpressionContext<Expr>
    {
        IDocumentObject GetParentDataSource();

        /// <summary>
        /// Marked Pure, so it returns a new context and leaves this one unchanged.
        /// </summary>
        [Zenranix.Modeler.Utility.Pure]
        IXPathConstraintContext WithEntity(IEntity newEntity);

        IXPathConstraintContext WithHandlingType(XPathHandlingType xPathHandlingTyp);

        bool AllowCurrentObject { get; }

        bool LimitTokens { get; }

        IEntity Entity { get; }

        /// <summary>
        /// Nullable value type, so it is null when there is no current object type.
        /// </summary>
        DataType? CurrentObjectDataType { get; }

        IEnumerable<XPathVariable> Variables { get; }

    }

    /// <summary>
    /// This interface needs to be implemented by classes that would use the XPath Constraint selector dialog.
    /// </summary>
    public interface IXPathConstraintContextProvider : IDocumentObject
    {
        /// <summary>
        /// Allows to provide a custom XPath Constraint context to use for various operations.
        /// </summary>
        IXPathConstraintContext GetXPathConstraintContext();
    }
}
