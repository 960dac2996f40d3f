/*
 * Represents a variable reference, with an optional member path after it. Postprocess must run
 * first: it looks up and caches the variable and prepares the member path against the variable's
 * entity. Check and CollectIdentifiers read only that cache, so without Postprocess every
 * reference reports an unknown variable. Check then validates the variable's type, the resolution
 * of its entity or enumeration, and member access. The result is the member path's type or the
 * variable's own type.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
	public class VariableExpr : Expr, IPathStepContext
	{
		/// <summary>
		/// The token text includes a leading character that VariableName strips and ToString
		/// re-adds as '$'.
		/// </summary>
		readonly ITextToken variableToken;

		Variable cachedVariable;

		internal VariableExpr(ITextToken variableToken, [CanBeNull] PathStep member)
		{
			this.variableToken = variableToken;
			this.Member = member;
		}

		[PublicAPI]
		public string VariableName => variableToken.Text.Substring(1);

		[PublicAPI]
		public PathStep Member { get; internal set; }

		public override IEnumerable<Expr> GetChildren() { yield break; }

		internal override void Postprocess(IMicroflowExpressionContext context)
		{
			// The result may be null for a variable out of scope; Check reports that case.
			cachedVariable = context.FindVariable(this.VariableName);

			var dataType = cachedVariable.Apply(v => v.DataType);
			if (dataType.IsObject)
			{
				// The member path is prepared only when the variable holds an object, using that
				// object's entity.
				this.Member?.Postprocess(context.GetProject().Resolve(dataType.EntityId));
			}
		}

		public IEntity GetContextEntity(IMicroflowExpressionContext context)
		{
			// Looks the variable up again instead of using the cache, so this works before
			// Postprocess; it returns null for missing or non-object variables.
			var variable = context.FindVariable(this.VariableName);
			if (variable == null || !variable.DataType.IsObject)
			{
				return null;
			}

			return variable.DataType.EntityId.Resolve(context);
		}

		internal override void CollectIdentifiers(List<Identifier> identifiers)
		{
			// Member identifiers are added before the variable's own identifier.
			Member?.CollectIdentifiers(identifiers);

			var identifier = cachedVariable?.ReferredIdentifier;
			if (identifier != null)
			{
				identifiers.Add(identifier);
			}
		}

		public override DataType Check(IMicroflowExpressionContext context, ErrorCollection errors)
		{
			if (cachedVariable == null)
			{
				errors.LegacyAddError(Localizations.I18n("Unknown variable '{0}'. Perhaps the variable is not in scope.", VariableName), this.Range);
				return DataType.Unknown;
			}

			DataType variableType = cachedVariable.DataType;
			// Unknown types are passed on without a further error, which avoids repeated errors
			// for one root cause.
			if (variableType.IsUnknown)
			{
				return variableType;
			}

			// Member access such as $Count/Name is rejected when the variable is not an object.
			if (this.Member != null && !variableType.IsObject)
			{
				errors.LegacyAddError(Localizations.I18n("Variable '{0}' has no members as it is not of type Object.", VariableName), this.Range);
				return DataType.Unknown;
			}

			if (variableType.IsObject)
			{
				var entity = variableType.EntityId.Resolve(context);
				if (entity == null)
				{
					errors.LegacyAddError(Localizations.I18n("Unknown entity '{0}'.", variableType.EntityId), this.Range);
					return DataType.Unknown;
				}

				if (this.Member != null)
				{
					// The context decides whether this variable's members may be read; when
					// allowed, the result is the member path's type rather than the object type.
					if (context.AllowMemberAccess(cachedVariable))
					{
						return this.Member.Check(context, entity, errors);
					}

					errors.LegacyAddError(Localizations.I18n("Cannot access members of variable '{0}'.", VariableName), this.Range);
					return DataType.Unknown;
				}
			}
			else if (variableType.IsList)
			{
				if (context.GetProject().Resolve(variableType.EntityId) == null)
				{
					errors.LegacyAddError(Localizations.I18n("Unknown entity '{0}'.", variableType.EntityId), this.Range);
					return DataType.Unknown;
				}
			}
			else if (variableType.IsEnumeration)
			{
				if (context.GetProject().Resolve(variableType.EnumerationId) == null)
				{
					errors.LegacyAddError(Localizations.I18n("Unknown enumeration '{0}'.", variableType.EnumerationId), this.Range);
					return DataType.Unknown;
				}
			}

			return variableType;
		}

		public override string ToString()
		{
			// For variable Order with member Customer this gives $Order/Customer.
			return "$" + VariableName + (Member != null ? "/" + this.Member : "");
		}
	}
}
