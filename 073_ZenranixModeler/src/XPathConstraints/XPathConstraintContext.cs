/*
 * An immutable description of what an XPath constraint is checked against. It holds the entity,
 * whether the current object may be used and its data type, the variables in scope, and the
 * handling type. The handling type decides which functions exist and whether tokens are limited.
 * The With methods return new contexts that copy every other setting. FindVariable looks up a
 * variable by name.
 */
namespace Zenranix.Modeler.XPathConstraints
{
    using Zenranix.Common;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.DomainModels;
    using Zenranix.Modeler.Expressions;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Utility;
    using System.Collections.Generic;
    using System.Linq;

    public class XPathConstraintContext : IXPathConstraintContext
    {
        protected readonly IHasContext container;
        protected readonly XPathHandlingType handlingType;

        public XPathConstraintContext(IHasContext container, IEntity entity, bool allowCurrentObject = false, IEnumerable<XPathVariable> variables = null, XPathHandlingType handlingType = XPathHandlingType.ServerOnly, DataType? currentObjectDataType = null)
        {
            Entity = entity;
            AllowCurrentObject = allowCurrentObject;
            CurrentObjectDataType = currentObjectDataType;
            // A null variables argument becomes an empty sequence, so Variables is never null.
            Variables = variables ?? Enumerable.Empty<XPathVariable>();
            this.container = container;
            this.handlingType = handlingType;
        }

        public virtual IXPathConstraintContext WithEntity(IEntity newEntity)
        {
            return new XPathConstraintContext(container, newEntity, AllowCurrentObject, Variables, handlingType, CurrentObjectDataType);
        }

        public virtual IXPathConstraintContext WithHandlingType(XPathHandlingType newHandlingType)
        {
            return new XPathConstraintContext(container, Entity, AllowCurrentObject, Variables, newHandlingType, CurrentObjectDataType);
        }

        public XPathConstraintContext WithVariable(XPathVariable variable)
        {
            // Append builds a new sequence on top of the old one; the original context's variables
            // stay unchanged.
            return new XPathConstraintContext(container, Entity, AllowCurrentObject, Variables.Append(variable), handlingType, CurrentObjectDataType);
        }

        public IEntity Entity { get; }
        public DataType? CurrentObjectDataType { get; }

        public bool AllowCurrentObject { get; }

        /// <summary>
        /// Derived from handlingType on each read, not stored.
        /// </summary>
        public bool LimitTokens => handlingType.LimitTokens();

        /// <summary>
        /// Each read builds a fresh dictionary from a new function library instance.
        /// </summary>
        public IDictionary<string, IFunctionDefinition<Expr>> Functions => handlingType.Functions();

        public IEnumerable<XPathVariable> Variables { get; }

        public IProject GetProject()
        {
            return container.GetProject();
        }

        public IDocumentObject GetParentDataSource()
        {
            // Null when the container does not implement IDocumentObject.
            return container as IDocumentObject;
        }
    }

    public static class XPathConstraintExtensions
    {
        public static Option<XPathVariable> FindVariable(this IXPathConstraintContext context, string name)
        {
            // Gives no value when no variable has that name.
            return Option.From(EnumerableUtil.SingleOrDefaultSafe(context.Variables, x => x.Name == name));
        }
    }
}
