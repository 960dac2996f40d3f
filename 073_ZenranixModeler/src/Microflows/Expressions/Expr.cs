/*
 * Defines microflow expression tree nodes and the type check for equality operators. Each Expr
 * node lists its child nodes so that trees can be walked generically. Check returns a DataType,
 * adds any problem to an ErrorCollection and returns DataType.Unknown when it fails. Enumeration
 * value nodes keep their parsed token text in step with their identifier, and function call nodes
 * pass checking to FunctionChecker while counting nesting depth on the shared context.
 * EqualityFunction adds rules for file contents, binary values, entities and enumerations once one
 * of its signatures matches.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;
using System.Linq;
using Antlr.Runtime;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DomainModels;


namespace Zenranix.Modeler.Microflows.Expressions {
	/// <summary>
	/// Base node of the expression tree; subclasses supply their children, text form, identifier
	/// collection and type check.
	/// </summary>
	public abstract class Expr : IExpr<IMicroflowExpressionContext> {
		// set after parsing, used by compiler
		TextRange range;

		[PublicAPI]
		public abstract override string ToString();

		public abstract IEnumerable<Expr> GetChildren();

		internal abstract void Postprocess(IMicroflowExpressionContext context);

		internal abstract void CollectIdentifiers(List<Identifier> identifiers);

		public abstract DataType Check(IMicroflowExpressionContext context, ErrorCollection errors);

		public TextRange Range {
			get { return range; }
			set { range = value; }
		}

		/// <summary>
		/// Pre-order walk: the action runs on this node before any child, and the recursion goes as
		/// deep as the tree.
		/// </summary>
		public void ForEachExpr(Action<Expr> action) {
			action(this);
			foreach (var child in GetChildren()) {
				child.ForEachExpr(action);
			}
		}
	}

	public class EnumerationValueExpr : Expr {
		readonly IToken token;

		internal EnumerationValueExpr(IToken token) {
			this.token = token;
			// The identifier is parsed from the token text. The Changed handler writes the
			// identifier's new text back into the token, so renaming the identifier also updates
			// the parsed token.
			EnumerationValueId = Modeler.Enumerations.EnumerationValueIdentifier.FromString(token.Text);
			EnumerationValueId.Changed += () => { this.token.Text = ToString(); };
		}

		[PublicAPI]
		public EnumerationValueIdentifier EnumerationValueId {
			get;
		}

		internal string EnumerationValueName {
			// Takes the text after the last dot, so "A.B.C" gives "C"; with no dot LastIndexOf
			// returns -1 and the whole text is returned.
			get { return token.Text.Substring(token.Text.LastIndexOf('.') + 1); }
		}

		public override IEnumerable<Expr> GetChildren() {
			yield break;
		}

		internal override void Postprocess(IMicroflowExpressionContext context) {
		}

		internal override void CollectIdentifiers(List<Identifier> identifiers) {
			// Enumeration values are the only identifier this node holds, and it adds that
			// identifier.
			identifiers.Add(EnumerationValueId);
		}

		public override DataType Check(IMicroflowExpressionContext context, ErrorCollection errors) {
			var enumId = (EnumerationIdentifier)EnumerationValueId.ParentId;
			// An enumeration value that does not resolve in the project yields an error and
			// Unknown. Otherwise the result type is the enumeration of the value's parent.
			if (context.GetProject().Resolve<IEnumerationValue>(EnumerationValueId) == null) {
				errors.LegacyAddError("Unknown " + Description.TypeAndName(EnumerationValueId, true, true) + ".", Range);
				return DataType.Unknown;
			}
			return DataType.FromEnumerationId(enumId);
		}

		public override string ToString() {
			return EnumerationValueId.ToString();
		}

	}

	internal class EqualityFunction : FunctionDefinitionBase<Expr>, IHasSignatures {

		readonly IEnumerable<FunctionSignature> signatures;

		public EqualityFunction(string name, IEnumerable<FunctionSignature> signatures)
			: base(name) {
			this.signatures = signatures;
		}

		/// <summary>
		/// Expects two arguments at indexes 0 and 1, with matching types. The checks run in a fixed
		/// order, and the first one that fails reports its message and returns Unknown, so the file
		/// contents rule gives its own message before the general binary rule is tried.
		/// </summary>
		public override DataType Check(IHasContext context, ErrorCollection errors, TextRange range, IList<Expr> arguments, IList<DataType> argumentTypes) {
			var argumentExpression1 = arguments[0];
			var argumentExpression2 = arguments[1];
			var argumentType1 = argumentTypes[0];
			var argumentType2 = argumentTypes[1];
			if ((IsFileDocumentContentsAttribute(argumentExpression1) && argumentType2.IsEmpty) || (argumentType1.IsEmpty && IsFileDocumentContentsAttribute(argumentExpression2))) {
				errors.LegacyAddError(String.Format(
					"Invalid argument types {0} and {1}.{2}" +
					"Operator '{3}' cannot compare the System.FileDocument.Contents attribute with 'empty'. " +
					"Please use the HasContents attribute instead.", argumentType1, argumentType2, Environment.NewLine, Name), range);
				return DataType.Unknown;
			}
			if (argumentType1.IsBinary || argumentType2.IsBinary) {
				errors.LegacyAddError(String.Format(
					"Invalid argument types {0} and {1}.{2}" +
					"Operator '{3}' cannot compare binary values.", argumentType1, argumentType2, Environment.NewLine, Name), range);
				return DataType.Unknown;
			}
			// Takes the first signature in the given order that accepts the argument types.
			var matchingSignature = signatures.FirstOrDefault(s => s.IsMatch(argumentTypes));
			if (matchingSignature == null) {
				errors.LegacyAddError(String.Format("Invalid argument types {0} and {1}.", argumentType1, argumentType2), range);
				return DataType.Unknown;
			}
			// For objects, lists or ids, the two entity types must be specializations of each
			// other. With A generalizing B, A = B passes and B = A passes, but two unrelated
			// entities, or two siblings of A, fail.
			if (argumentType1.IsObjectOrListOrIds && argumentType2.IsObjectOrListOrIds) {
				// Both objects can be of other type than the parameter due to specialization
				// Are the types for both arguments each others specialization?
				var entity1 = argumentType1.EntityId?.Resolve<IEntity>(context);
				var entity2 = argumentType2.EntityId?.Resolve<IEntity>(context);
				if (entity1 == null || entity2 == null) {
					// If either entity cannot be resolved, the check returns Unknown without
					// adding an error.
					return DataType.Unknown; // cannot check
				}
				if (!(entity1.IsSpecializationOf(entity2) || entity2.IsSpecializationOf(entity1))) {
					errors.LegacyAddError(String.Format(
						"Invalid argument types {0} and {1}.{2}" +
						"Operator '{3}' can compare entities of the same type or their generalizations.", argumentType1, argumentType2, Environment.NewLine, Name), range);
					return DataType.Unknown;
				}
			}
			else if (!argumentType1.CanBeUsedAs(context, argumentType2) && !argumentType2.CanBeUsedAs(context, argumentType1)) {
				var message = String.Format("Invalid argument types {0} and {1}.", argumentType1, argumentType2);
				// The enumeration message is chosen only when the first argument is an
				// enumeration.
				if (argumentType1.Kind == DataTypeKind.Enumeration) {
					message = String.Format(
						"Invalid argument types {0} and {1}.{2}" +
						"Operator '{3}' cannot compare different enumerations.", argumentType1, argumentType2, Environment.NewLine, Name);
				}
				errors.LegacyAddError(message, range);
				return DataType.Unknown;
			}
			return DataType.Boolean;
		}

		/// <summary>
		/// True only for a variable whose member is an attribute step whose resolved attribute is
		/// System.FileDocument.Contents. A missing attribute gives false.
		/// </summary>
		static bool IsFileDocumentContentsAttribute(Expr expr) {
			var variableExpr = expr as VariableExpr;
			if (variableExpr == null) {
				return false;
			}
			var attributeStep = variableExpr.Member as AttributeStep;
			if (attributeStep == null) {
				return false;
			}
			if (attributeStep.Attribute == null) {
				return false;
			}
			return attributeStep.Attribute.Identifier == SystemModule.FileDocumentContentsId;
		}

		/// <summary>
		/// Signatures are generalized for auto-completion and recomputed on each read.
		/// </summary>
		public IEnumerable<AutoCompleteSignature> Signatures => signatures.Select(AutoCompleteSignature.GeneralizeFunctionSignature);
	}

	public class FunctionCallExpr : Expr {
		[CanBeNull]
		readonly IToken functionToken;
		/// <summary>
		/// Limit on the shared context depth, checked before each nested function call is checked.
		/// </summary>
		const int MAX_EXPRESSION_DEPTH = 128;

		/// <summary>
		/// Built without a token, so UpdateFunctionName changes only the stored name.
		/// </summary>
		internal FunctionCallExpr(string functionName, params Expr[] arguments) {
			FunctionName = functionName;
			Arguments = arguments.ToList();
		}

		internal FunctionCallExpr(IToken functionToken, params Expr[] arguments) {
			FunctionName = functionToken.Text;
			this.functionToken = functionToken;
			Arguments = arguments.ToList();
		}

		[PublicAPI]
		public string FunctionName {
			get; private set;
		}

		/// <summary>
		/// When a token exists, its text is updated too, so the token matches the new name.
		/// </summary>
		public void UpdateFunctionName(string newName) {
			FunctionName = newName;
			if (functionToken != null) {
				functionToken.Text = newName;
			}
		}

		[PublicAPI]
		public List<Expr> Arguments {
			get;
		}

		public override IEnumerable<Expr> GetChildren() {
			return Arguments;
		}

		internal override void Postprocess(IMicroflowExpressionContext context) {
		}

		internal override void CollectIdentifiers(List<Identifier> identifiers) {
		}

		public override DataType Check(IMicroflowExpressionContext context, ErrorCollection errors) {
			// Depth is shared across the whole check. Each call raises it while its arguments are
			// checked and lowers it afterwards, so 128 nested calls are allowed and the next level
			// reports the error.
			if (context.Depth >= MAX_EXPRESSION_DEPTH) {
				errors.LegacyAddError(
					"The expression is too large because it contains more than " + MAX_EXPRESSION_DEPTH + " terms.", Range);
				return DataType.Unknown;
			}

			context.Depth++;
			var checker = new FunctionChecker<IMicroflowExpressionContext, Expr>();
			var result = checker.Check(context, FunctionName, Arguments, Range, errors);
			context.Depth--;
			return result;
		}

		public override string ToString() {
			// Rebuilds the call text from the name and the arguments' own ToString, joined by
			// CommaSeparated.
			return FunctionName + "(" + Arguments.CommaSeparated() + ")";
		}
	}
}
