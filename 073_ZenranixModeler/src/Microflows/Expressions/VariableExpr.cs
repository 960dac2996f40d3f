/*
 * Represents a $variable reference, optionally followed by a path of steps through associations to
 * an attribute. Postprocess looks up the variable, caches it and passes the variable's entity to
 * the member path. Check relies on that cache, so it must run after Postprocess. As a path-step
 * context it supplies the starting entity, and two helpers walk the member chain to find the
 * attribute reached and the associations crossed.
 */
using System.Collections.Generic;
using Antlr.Runtime;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
	public class VariableExpr : Expr, IPathStepContext
	{
		private readonly IToken variableToken;
		/// <summary>
		/// Set only by Postprocess; null at check time means the variable was not found, and Check
		/// reports it as unknown.
		/// </summary>
		private Variable cachedVariable;

		internal VariableExpr(IToken variableToken)
		{
			this.variableToken = variableToken;
		}

		[PublicAPI]
		public string VariableName => variableToken.Text.Substring(1);

		[PublicAPI]
		public PathStep Member { get; internal set; }

		public override IEnumerable<Expr> GetChildren()
		{
			yield break;
		}

		internal override void Postprocess(IMicroflowExpressionContext context)
		{
			cachedVariable = MicroflowExpressionContextUtil.FindVariable(context, VariableName);
			DataType dataType = cachedVariable.Apply(v => v.DataType);
			if (dataType.IsObject)
			{
				// Only object variables pass an entity to the member path; a member on any other
				// type is reported later by Check.
				Member?.Postprocess(context.GetProject().Resolve<IEntity>(dataType.EntityId));
			}
		}

		public IEntity GetContextEntity(IMicroflowExpressionContext context)
		{
			// Looks up the variable again rather than using the cache, so this works before
			// Postprocess has run.
			Variable variable = MicroflowExpressionContextUtil.FindVariable(context, VariableName);
			if (variable == null || !variable.DataType.IsObject)
			{
				return null;
			}
			return variable.DataType.EntityId.Resolve<IEntity>(context);
		}

		/// <summary>
		/// The attribute this variable path ends in (after any associations it follows), or null
		/// when the path ends elsewhere or cannot be resolved.
		/// </summary>
		public IAttr FindReferencedAttribute(IMicroflowExpressionContext context)
		{
			IEntity entity = GetContextEntity(context);
			PathStep step = Member;
			// Each EntityStep moves to its target entity. The walk stops at the first other step
			// or at an unresolved entity, and only an AttributeStep at that point yields an
			// attribute.
			while (entity != null && step is EntityStep entityStep)
			{
				entity = entityStep.GetContextEntity(context);
				step = entityStep.Member;
			}
			return entity != null && step is AttributeStep attributeStep ? attributeStep.Attribute : null;
		}

		/// <summary>
		/// Each association this variable path follows: the entity it starts from, the association
		/// and the entity it leads to, in path order. The walk stops where the path cannot be
		/// resolved.
		/// </summary>
		public IEnumerable<(EntityIdentifier, AssociationIdentifier, EntityIdentifier)> FindTraversedAssociations(IMicroflowExpressionContext context)
		{
			var traversed = new List<(EntityIdentifier, AssociationIdentifier, EntityIdentifier)>();
			IEntity entity = GetContextEntity(context);
			PathStep step = Member;
			while (entity != null && step != null)
			{
				// An EntityStep records its own target and the walk continues. An AssociationStep
				// ends the path; its target comes from resolving the association from the current
				// entity, and the step is skipped if that fails. Any other kind of step also ends
				// the walk.
				if (step is EntityStep entityStep)
				{
					traversed.Add((entity.Identifier, entityStep.AssociationId, entityStep.EntityId));
					entity = entityStep.GetContextEntity(context);
					step = entityStep.Member;
				}
				else
				{
					if (step is AssociationStep associationStep)
					{
						var otherEntity = IdentifierUtil.ResolveSystemAware(associationStep.AssociationId, context, entity)?.OtherSide(entity);
						if (otherEntity != null)
						{
							traversed.Add((entity.Identifier, associationStep.AssociationId, otherEntity.Identifier));
						}
					}
					step = null;
				}
			}
			return traversed;
		}

		internal override void CollectIdentifiers(List<Identifier> identifiers)
		{
			Member?.CollectIdentifiers(identifiers);
		}

		public override DataType Check(IMicroflowExpressionContext context, ErrorCollection errors)
		{
			// A missing variable is reported here rather than in Postprocess.
			if (!(cachedVariable != null))
			{
				errors.LegacyAddError("Unknown variable '" + VariableName + "'. Perhaps the variable is not in scope.", Range);
				return DataType.Unknown;
			}
			DataType variableType = cachedVariable.DataType;
			if (variableType.IsUnknown)
			{
				return variableType;
			}
			if (Member != null && !variableType.IsObject)
			{
				errors.LegacyAddError("Variable '" + VariableName + "' has no members as it is not of type Object.", Range);
				return DataType.Unknown;
			}
			if ((variableType.IsObject))
			{
				IEntity entity = variableType.EntityId.Resolve<IEntity>(context);
				if (entity == null)
				{
					errors.LegacyAddError($"Unknown entity '{variableType.EntityId}'.", Range);
					return DataType.Unknown;
				}
				// With a member path the result is the path's type, not the variable's type.
				if (Member != null)
				{
					DataType expressionType = Member.Check(context, entity, errors);
					return expressionType;
				}
			}
			else if (variableType.IsList)
			{
				// Lists and enumerations are checked only for a resolvable entity or enumeration,
				// and their own type is returned.
				if (context.GetProject().Resolve<IEntity>(variableType.EntityId) == null)
				{
					errors.LegacyAddError($"Unknown entity '{variableType.EntityId}'.", Range);
					return DataType.Unknown;
				}
			}
			else if (variableType.IsEnumeration && context.GetProject().Resolve<IEnumeration>(variableType.EnumerationId) == null)
			{
				errors.LegacyAddError($"Unknown enumeration '{variableType.EnumerationId}'.", Range);
				return DataType.Unknown;
			}
			return variableType;
		}

		public override string ToString()
		{
			return "$" + VariableName + (Member != null ? "/" + Member : "");
		}
	}
}
