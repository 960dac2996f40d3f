/*
 * Represents an IN predicate whose right side takes one of three forms: a subquery, a list of
 * constant expressions, or a variable. Each pass first handles the tested value through the base
 * predicate. It then picks the form in a fixed order: the subquery if set, otherwise the constants
 * if any, otherwise the variable.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
	public class InExpr : PredicateExpr
	{
		private SubQuery subQuery;
		private readonly List<Expr> constants;
		private VariableExpr variable;

		internal InExpr(Expr value)
			: base(value)
		{
			subQuery = null;
			constants = new List<Expr>();
			variable = null;
		}

		internal SubQuery SubQuery
		{
			get { return subQuery; }
			set { subQuery = value; }
		}

		internal List<Expr> Constants
		{
			get { return constants; }
		}

		internal VariableExpr Variable
		{
			get { return variable; }
			set { variable = value; }
		}

		internal override void PostProcess(OqlQueryContext context, OqlScope scope)
		{
			base.PostProcess(context, scope);
			if(subQuery != null)
			{
				subQuery.PostProcess(context, scope);
			}
			else if(constants.Count > 0)
			{
				foreach(Expr constant in constants)
				{
					constant.PostProcess(context, scope);
				}
			}
			else
			{
				// This branch is reached when there is no subquery and the constant list is empty,
				// and it dereferences the variable. One of the three forms therefore has to be set
				// before any pass runs.
				variable.PostProcess(context, scope);
			}
		}

		internal override void CollectIdentifiers(List<Identifier> identifiers)
		{
			base.CollectIdentifiers(identifiers);
			if(subQuery != null)
			{
				subQuery.CollectIdentifiers(identifiers);
			}
			else if(constants.Count > 0)
			{
				foreach(Expr constant in constants)
				{
					constant.CollectIdentifiers(identifiers);
				}
			}
			else
			{
				variable.CollectIdentifiers(identifiers);
			}
		}

		internal override void CheckForErrors(IHasContext context, ErrorCollection errors)
		{
			base.CheckForErrors(context, errors);
			if(subQuery != null)
			{
				subQuery.CheckForErrors(context, errors);
			}
			else if(constants.Count > 0)
			{
				foreach(Expr constant in constants)
				{
					constant.CheckForErrors(context, errors);
				}
			}
			else
			{
				// A variable of unknown type is not checked against the tested value.
				if(variable.GetExprType(context).IsKnown)
				{
					if(!variable.GetExprType(context).IsRange)
					{
						errors.LegacyAddError("Variable should have a range type.", variable.Range);
					}
					else
					{
						// For a range-typed variable, the tested value must be usable as the type
						// ToSingle gives for that range. Example: if ToSingle gives Integer, a
						// String value is reported.
						CheckType(context, errors, Value, variable.GetExprType(context).ToSingle());
					}
				}
				variable.CheckForErrors(context, errors);
			}
		}
	}
}
