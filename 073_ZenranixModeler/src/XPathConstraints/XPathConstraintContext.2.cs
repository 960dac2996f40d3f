/*
 * Immutable settings that an XPath constraint is checked against: the entity in scope, whether the
 * current object may be referenced, the available variables, and the project reached through the
 * container. The client-side flag turns associations off, turns token limiting on, and switches
 * the function set to the client library.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.XPathConstraints
{
	public class XPathConstraintContext : IXPathConstraintContext
	{
		private readonly IHasContext container;
		private readonly bool forClientSide;
		/// <summary>
		/// Both libraries are static, so every context shares one instance of each.
		/// </summary>
		private static readonly FunctionLibrary functionLibrary = new FunctionLibrary();
		private static readonly ClientFunctionLibrary clientFunctionLibrary = new ClientFunctionLibrary();
		
		public XPathConstraintContext(IHasContext container, IEntity entity, bool allowCurrentObject = false, IEnumerable<XPathVariable> variables = null, bool forClientSide = false)
		{
			Entity = entity;
			AllowCurrentObject = allowCurrentObject;
			// A null variable list becomes an empty sequence, so Variables is never null.
			Variables = variables ?? Enumerable.Empty<XPathVariable>();
			this.container = container;
            this.forClientSide = forClientSide;
		}
		
		public IXPathConstraintContext WithEntity(IEntity newEntity)
		{
			// Returns a copy that differs only in its entity; the original context is left as it
			// was.
			return new XPathConstraintContext(container, newEntity, AllowCurrentObject, Variables, forClientSide);
		}
		
		public IEntity Entity { get; }

		public bool AllowCurrentObject { get; }
        public bool AllowAssociations => !forClientSide;
		public bool LimitTokens => forClientSide;

        public IDictionary<string, IFunctionDefinition<Expr>> Functions => forClientSide ? clientFunctionLibrary.GetFunctions() : functionLibrary.GetFunctions();

		public IEnumerable<XPathVariable> Variables { get; }

		public IProject GetProject()
		{
			return container.GetProject(); 
		}
	}
}
