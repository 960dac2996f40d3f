/*
 * Models a variable reference, optionally followed by a member path when the variable holds an
 * object. Postprocess looks the name up in the context, stores the variable's type or an error
 * message, and postprocesses the member path against the variable's entity. Check then reports
 * that stored error or checks the member path, so it depends on Postprocess having run; without
 * it, Type stays Unknown and no error is raised.
 */
using System.Collections.Generic;
using System.Linq;
using Antlr.Runtime;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.XPathConstraints
{
	public class VariableExpr : Expr
	{
		private readonly IToken token;
		/// <summary>
		/// Message found during Postprocess; Check reports it rather than repeating the lookup.
		/// </summary>
		private string variableError;

		public VariableExpr(IToken token)
		{
			this.token = token;
			this.Member = null;
			this.Type = DataType.Unknown;
			this.variableError = null;
		}

		public DataType Type
		{
			get;
			private set;
		}

		public XPathStep Member
		{
			get;
			internal set;
		}

		public string VariableName
		{
			get
			{
				// Drops the leading character, e.g. token text $Amount gives Amount.
				return this.token.Text.Substring(1);
			}
		}

		internal override void Postprocess(IXPathConstraintContext context)
		{
			// Reset on each run so the result reflects the current set of variables.
			this.Type = DataType.Unknown;
			this.variableError = null;

			Option<XPathVariable> variableOption = context.FindVariable(this.VariableName);

			if (variableOption.HasValue)
			{
				var variable = variableOption.Value;
				// List and Void variables are rejected, and Type stays Unknown for them.
				if (variable.Type.Kind == DataTypeKind.List || variable.Type.Kind == DataTypeKind.Void)
				{
					this.variableError = string.Format("Variable '{0}' has an unsupported type {1}.", variable.Name, variable.Type.Kind);
				}
				else
				{
					this.Type = variable.Type;
				}

				// The member path is resolved against the variable's entity, not the outer context
				// entity.
				if (this.Type.IsObject && this.Member != null)
				{
					var memberContext = context.WithEntity(context.GetProject().Resolve<IEntity>(this.Type.EntityId));
					this.Member.Postprocess(memberContext);
				}
			}
			else
			{
				this.variableError = "Unknown variable '" + this.VariableName + "'.";
			}
		}

		internal override void CollectIdentifiers(List<Identifier> identifiers)
		{
			this.Member?.CollectIdentifiers(identifiers);
		}

		public override DataType Check(IXPathConstraintContext context, ErrorCollection errors)
		{
			if (this.variableError != null)
			{
				errors.LegacyAddError(this.variableError, this.Range);
				return DataType.Unknown;
			}

			// Three cases: an object variable with a member yields the member path's type; a
			// member on a non-object, e.g. a String variable, is an error; otherwise the result is
			// the variable's own type.
			if (this.Type.IsObject && this.Member != null)
			{
				var memberContext = context.WithEntity(context.GetProject().Resolve<IEntity>(this.Type.EntityId));
				this.Member.CheckForErrors(memberContext, errors);
				return this.Member.Type;
			}
			else if (this.Member != null)
			{
				errors.LegacyAddError(string.Format("Variable '{0}' of type {1} has no members.", this.VariableName, this.Type.Kind), this.Range);
				return DataType.Unknown;
			}
			else
			{
				return this.Type;
			}
		}

		internal override IEnumerable<Expr> GetChildren()
		{
			return Enumerable.Empty<Expr>();
		}

		public override TResult Accept<TResult>(IExprVisitor<TResult> visitor)
		{
			return visitor.Visit(this);
		}
	}
}
