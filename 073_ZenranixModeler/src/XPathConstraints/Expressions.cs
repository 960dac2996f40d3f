/*
 * Models a function call in an XPath constraint and checks equality comparisons between two
 * operands. FunctionCallExpr holds a function name and its arguments, passes postprocessing and
 * identifier collection down to each argument, and hands type checking to a FunctionChecker
 * together with its own text range. EqualityFunction reads the first two arguments and their
 * types. It accepts a string literal on the right of a Boolean or enumeration once the literal is
 * validated, and otherwise requires compatible types and reports entities that cannot be filtered.
 * It also rejects comparing an association with empty, or a Boolean with an entity. Rejections add
 * an error and return DataType.Unknown; accepted comparisons return DataType.Boolean.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;
using Sdk=global::Zenranix.ModelSDK;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.XPathConstraints
{
	public class FunctionCallExpr : Expr
	{
		public FunctionCallExpr(string functionName, params Expr[] arguments)
		{
			this.FunctionName = functionName;
			// ToList copies the params array into a new list, so later changes to Arguments do not
			// touch the caller's array.
			this.Arguments = arguments.ToList();
		}

		public string FunctionName { get; }
		public List<Expr> Arguments { get; }
		
		#region Syntax tree
		internal override void Postprocess(IXPathConstraintContext context)
		{
			foreach (Expr argument in this.Arguments) {
				argument.Postprocess(context);
			}
		}
		
		internal override void CollectIdentifiers(List<Identifier> identifiers)
		{
			foreach (Expr argument in Arguments) {
				argument.CollectIdentifiers(identifiers);
			}
		}
		
		internal override IEnumerable<Expr> GetChildren()
		{
			return this.Arguments;
		}

		#endregion
		
		#region Checking
		public override DataType Check(IXPathConstraintContext context, ErrorCollection errors)
		{
			// A new checker is built on each call, and the node's Range is passed so any reported
			// error points at this call.
			return new FunctionChecker<IXPathConstraintContext, Expr>().Check(context, FunctionName, Arguments, Range, errors);
		}
		#endregion
		
		#region Visitation
		public override TResult Accept<TResult>(IExprVisitor<TResult> visitor)
		{
			return visitor.Visit(this);
		}
		#endregion
		
		public override string ToString()
		{
			// Each argument is rendered through its own ToString, so a call with two arguments
			// prints as "f(a, b)".
			return FunctionName + "(" + string.Join(", ", Arguments) + ")";
		}
	}

	internal class EqualityFunction : FunctionDefinitionBase<Expr>
	{
		public EqualityFunction(string name) : base(name)
		{
		}

		public override DataType Check(IHasContext context, ErrorCollection errors, TextRange range, IList<Expr> arguments,
			IList<DataType> argumentTypes)
		{
			// Exactly the first two entries are read with no count check, so the caller must
			// supply at least two arguments and their types.
			Expr expr1 = arguments[0];
			Expr expr2 = arguments[1];
			DataType type1 = argumentTypes[0];
			DataType type2 = argumentTypes[1];

			// Special case: Booleans and Enumerations can be compared to strings.
			// In that case, the string (which has to be a literal) is checked to be a valid value
			// for the Boolean or Enumeration type.
			
			if ((type1.IsBoolean || type1.IsEnumeration) && expr2 is LiteralExpr literalExpr2 && type2.Kind == DataTypeKind.String) {
				// Only a literal on the right-hand side gets this treatment; a Boolean on the
				// right with a string literal on the left falls through to the compatibility check
				// below.
				string value = literalExpr2.GetText();
				if (type1.IsBoolean) {
					// The match is case-insensitive, so "TRUE" and "False" are both accepted.
					if (!value.EqualsIgnoreCase("true") && !value.EqualsIgnoreCase("false")) {
						errors.LegacyAddError(Localizations.I18n("'{0}' is not a valid Boolean value.", value), range);
						return DataType.Unknown;
					}
				} else if (type1.IsEnumeration) {
					IEnumeration enumeration = context.GetProject().Resolve<IEnumeration>(type1.EnumerationId);
					// When the enumeration cannot be resolved, the literal is not rejected and the
					// comparison is accepted as Boolean.
					if (enumeration != null && enumeration.FindValue(value) == null) {
						errors.LegacyAddError(Localizations.I18n("'{0}' is not a valid enumeration value for {1}.", value, type1), range);
						return DataType.Unknown;
					}
				}
				// If the string is a valid value for the type, no further checks are needed
				return DataType.Boolean;
			}

			if (!CheckCompatibleTypes(context, type1, type2)) {
				errors.LegacyAddError(Localizations.I18n("Incompatible expression types: {0}, {1}.", type1, type2), range);
				return DataType.Unknown;
			}

			// At most one filterability error is added: the right-hand entity is checked only when
			// the left one passes. The error does not end the check, so later checks still run and
			// the method can still return Boolean.
			Option<ProblemDescription> entityCannotBeFiltered = CheckFilterable(context, type1.EntityId);
			if (entityCannotBeFiltered.HasValue) {
				errors.AddError(entityCannotBeFiltered.Value, range);
			} else {
				OptionUtil.Do(CheckFilterable(context, type2.EntityId),
					error => { errors.AddError(error, range); });
			}

			// can't compare association to empty, or boolean to entities
			if (((type1.IsEmpty && Is<AssociationStep>(expr2)) || (type2.IsEmpty && Is<AssociationStep>(expr1)))) {
				errors.LegacyAddError((LocalizableString)"Associations cannot be compared to 'empty'.", range);
				return DataType.Unknown;
			}

			if ((type1.IsBoolean && Is<EntityStep>(expr2)) || (type2.IsBoolean && Is<EntityStep>(expr1))) {
				errors.LegacyAddError((LocalizableString)"Entities cannot be compared to Boolean values.", range);
				return DataType.Unknown;
			}


			return DataType.Boolean;
		}

		private static bool CheckCompatibleTypes(IHasContext context, DataType lhsType, DataType rhsType)
		{
			// This shortcut works in one order only: DateTime on the left with String on the
			// right. Every other pair passes only if either type can be used as the other.
			if (lhsType.Kind == DataTypeKind.DateTime && rhsType.Kind == DataTypeKind.String)
				return true;
			return lhsType.CanBeUsedAs(context, rhsType) || rhsType.CanBeUsedAs(context, lhsType);
		}

		private static Option<ProblemDescription> CheckFilterable(IHasContext context, EntityIdentifier entityId)
		{
			// A null identifier or an entity that does not resolve gives null, and null == false
			// is false, so those cases are not reported as non-filterable.
			bool DoesNotSupportFilterByIdentifier(EntityIdentifier identifier) => 
				identifier?.Resolve(context)?.Capabilities.IsFilterableByIdentifier == false;
			
			return DoesNotSupportFilterByIdentifier(entityId)
				? Option.Some(ProblemDescriptions.CE6760__NON_FILTERABLE_ENTITY_NOT_SUPPORTED_XPATH_CONSTRAINT(entityId.ToString()))
				: Option.None;
		}

		private static bool Is<T>(Expr expr) where T : XPathStep
		{
			// True only for a location path whose last step is a T; for example, a path ending in
			// an association step matches Is<AssociationStep>.
			return expr is LocationPath path && path.Path.LastStep is T;
		}
	}
}
