/*
 * Defines the abstract node of the XPath constraint syntax tree and a default visitor over it.
 * Every node carries its source text range and exposes its children through GetChildren. Each node
 * also implements postprocessing, identifier collection, type checking and visitor dispatch.
 * ForEachExpr walks a tree parent-first using GetChildren. ExprVisitor's Visit overloads visit a
 * node's children and merge their results with Combine, so a subclass overrides only the overloads
 * it needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Parsers;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.XPathConstraints
{
	public abstract class Expr : IExpr<IXPathConstraintContext>, IParsedNode
	{
		/// <summary>
		/// The internal constructor means node types can only be derived inside this assembly.
		/// </summary>
		internal Expr()
		{
		}

		#region Syntax tree
		private TextRange range;
		public TextRange Range
		{
			get { return this.range; }
			set { this.range = value; }
		}
		internal abstract void Postprocess(IXPathConstraintContext context);
		internal abstract void CollectIdentifiers(List<Identifier> identifiers);
		/// <summary>
		/// ForEachExpr and ExprVisitor both walk the tree through this method; FunctionCallExpr
		/// returns its argument list here.
		/// </summary>
		internal abstract IEnumerable<Expr> GetChildren();
		/// <summary>
		/// Executes the given action for this expression and all of its sub-expressions in the expression
		/// tree, parent before child.
		/// </summary>
		/// <param name="action">The action to execute. Can be a lambda like <c>x => x.SomeProperty = 2</c></param>
		internal void ForEachExpr(Action<Expr> action)
		{
			action(this);
			foreach (Expr child in GetChildren()) {
				child.ForEachExpr(action);
			}
		}
		#endregion
		
		#region Checking
		public abstract DataType Check(IXPathConstraintContext context, ErrorCollection errors);

		#endregion

		#region Visitation
		public abstract TResult Accept<TResult>(IExprVisitor<TResult> visitor);
		#endregion
	}

	#region Visitation
	public abstract class ExprVisitor<TResult> : IExprVisitor<TResult>
	{
		/// <summary>
		/// Results arrive in child order. For a node with no children the list is empty, so an
		/// implementation must still produce a value for that case.
		/// </summary>
		protected abstract TResult Combine(List<TResult> results);

		private TResult VisitChildren(Expr expr)
		{
			// ToList visits every child before Combine is called.
			List<TResult> results = expr.GetChildren().Select(child => child.Accept(this)).ToList();
			return Combine(results);
		}

		public virtual TResult Visit(FunctionCallExpr functionCallExpr)
		{
			return VisitChildren(functionCallExpr);
		}

		public virtual TResult Visit(LiteralExpr literalExpr)
		{
			return VisitChildren(literalExpr);
		}

		public virtual TResult Visit(LocationPath locationPath)
		{
			return VisitChildren(locationPath);
		}

		public virtual TResult Visit(VariableExpr variableExpr)
		{
			return VisitChildren(variableExpr);
		}

		public TResult Visit(XPathPredicate predicateExpr)
		{
			return VisitChildren(predicateExpr);
		}
	}
	#endregion
}
