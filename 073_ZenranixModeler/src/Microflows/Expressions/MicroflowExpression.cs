/*
 * Wraps one microflow expression. FromString lexes and parses text into an Expr tree; when parsing
 * fails it keeps the parser's message and range instead, and either way it keeps the token stream.
 * PostProcess stores the context that later checks and path lookups rely on, so Check,
 * CheckLocation and the FindReferenced methods give no real result before it runs. Text work
 * (ToString, equality, variable lists, renaming) reads the tokens, while usages, types and errors
 * come from the tree. Renaming never changes an instance; it edits the tokens of a reparsed copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Antlr.Runtime;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows.Expressions
{
	public class MicroflowExpression
	{
		/// <summary>
		/// Lexer token type that RenameVariable and GetReferredVariables treat as a variable
		/// reference. Its text has one leading character before the name, which RenameVariable
		/// writes back as "$".
		/// </summary>
		private const int VariableTokenType = 21;

		/// <summary>
		/// Set only by PostProcess. While it is null, Check and CheckLocation report CE0116 and the
		/// path lookups return nothing.
		/// </summary>
		[CanBeNull]
		public IMicroflowExpressionContext Context { get; private set; }

		/// <summary>
		/// Assigned by FromString after construction, for parsed and failed text alike. ToString,
		/// RenameVariable and GetReferredVariables read it.
		/// </summary>
		private CommonTokenStream tokens;
		/// <summary>
		/// FromString leaves either expr set, or errorText and errorRange set, but not both.
		/// </summary>
		private readonly Expr expr;
		private readonly string errorText;
		private readonly TextRange errorRange;

		internal MicroflowExpression(Expr expr)
		{
			this.expr = expr;
			this.errorText = null;
			this.errorRange = null;
		}

		private MicroflowExpression(string errorText, TextRange errorRange)
		{
			this.expr = null;
			this.errorText = errorText;
			this.errorRange = errorRange;
		}

		internal bool IsEnumerationValue
		{
			get
			{
				return this.expr is EnumerationValueExpr;
			}
		}

		public bool IsVariable
		{
			get
			{
				return this.expr is VariableExpr;
			}
		}

		internal bool IsToken
		{
			get
			{
				return this.expr is RuntimeTokenExpr;
			}
		}

		[CanBeNull]
		public Expr Expr => expr;

		/// <summary>
		/// Equality is textual: two expressions are equal when their token texts join to the same
		/// string. GetHashCode hashes that same string so the two stay consistent.
		/// </summary>
		public override bool Equals(object obj)
		{
			var expr = obj as MicroflowExpression;
			if (expr == null)
				return false;

			return this.ToString().Equals(expr.ToString());
		}

		public override int GetHashCode()
		{
			return this.ToString().GetHashCode();
		}

		public override string ToString()
		{
			var stringBuilder = new StringBuilder();
			// The stream ends in the end-of-file token (text "<EOF>"), which is no part of the text.
			foreach (var token in this.tokens.GetTokens().Where(token => token.Type != CharStreamConstants.EndOfFile))
			{
				stringBuilder.Append(token.Text);
			}
			return stringBuilder.ToString();
		}

		public DataType GetExpressionType(IMicroflowExpressionContext context)
		{
			// Errors found while typing are dropped. A failed parse, with no tree, gives
			// DataType.Unknown.
			return expr?.Check(context, new ErrorCollection()) ?? DataType.Unknown;
		}

		internal string GetEnumerationValueName()
		{
			if (this.IsEnumerationValue)
			{
				return ((EnumerationValueExpr) this.expr).EnumerationValueName;
			}
			return "";
		}

		public void PostProcess(IMicroflowExpressionContext context)
		{
			Context = context;

			// Every node of the tree is post-processed with the context. A failed parse only
			// stores the context.
			expr?.ForEachExpr(e => e.Postprocess(context));
		}

		/// <summary>
		/// Adds one usage per identifier gathered from every node, so an identifier used twice is
		/// recorded twice. Nothing is added when the text did not parse.
		/// </summary>
		public void CollectUsages(IDocumentObject origin, UsagesInfo usages, string propertyName = "")
		{
			if (expr != null)
			{
				var identifiers = new List<Identifier>();
				expr.ForEachExpr(e => e.CollectIdentifiers(identifiers));

				foreach (var identifier in identifiers)
				{
					usages.AddUsage(origin, identifier, propertyName);
				}
			}
		}

		public void CollectUsages(AddUsageCallback addUsage, IDocumentObject origin, string propertyName = "", Func<string> getPropertyName = null)
		{
			if (expr != null)
			{
				var identifiers = new List<Identifier>();
				expr.ForEachExpr(e => e.CollectIdentifiers(identifiers));

				foreach (var identifier in identifiers)
				{
					addUsage(origin, identifier, propertyName, getPropertyName);
				}
			}
		}

		public IEnumerable<Identifier> GetReferredIdentifiers()
		{
			var identifiers = new List<Identifier>();
			expr?.ForEachExpr(e => e.CollectIdentifiers(identifiers));
			return identifiers;
		}

		public void Check(IDocumentObject origin, IProblems problems, string propertyName = "")
		{
			Check(origin, problems, () => propertyName);
		}

		/// <summary>
		/// Like Check, but the problems are placed at the origin with the given location details
		/// instead of at one of its properties.
		/// </summary>
		public void CheckLocation(IDocumentObject origin, IProblems problems, Func<string> getLocationDetails)
		{
			if (Context == null)
			{
				problems.AddError(ProblemDescriptions.CE0116__COULD_NOT_CHECK_EXPRESSION).At(origin, getLocationDetails());
				return;
			}

			var collection = CheckForErrors(Context);

			if (collection.HasErrors)
			{
				problems.AddError(ProblemDescriptions.CE0117__ERRORS_IN_MICROFLOW_EXPRESSION).At(origin, getLocationDetails());
			}

			if (collection.HasDeprecations)
			{
				problems.LegacyAddDeprecation("Deprecation(s) in microflow expression.").At(origin, getLocationDetails());
			}
		}

		/// <summary>
		/// Reports at most one error and one deprecation for the whole expression, however many the
		/// check found; the details stay in CheckForErrors.
		/// </summary>
		public void Check(IDocumentObject origin, IProblems problems, Func<string> getPropertyName)
		{
			if (Context == null)
			{
				problems.AddError(ProblemDescriptions.CE0116__COULD_NOT_CHECK_EXPRESSION).AtProperty(origin, getPropertyName);
				return;
			}

			var collection = CheckForErrors(Context);

			if (collection.HasErrors)
			{
				problems.AddError(ProblemDescriptions.CE0117__ERRORS_IN_MICROFLOW_EXPRESSION).AtProperty(origin, getPropertyName);
			}

			if (collection.HasDeprecations)
			{
				problems.LegacyAddDeprecation("Deprecation(s) in microflow expression.").AtProperty(origin, getPropertyName);
			}
		}

		/// <summary>
		/// Copies by reparsing ToString, then rewrites each variable token whose name after the
		/// leading character equals oldName exactly. For example, $a + $ab renamed from a to x
		/// gives $x + $ab.
		/// </summary>
		[Pure]
		public MicroflowExpression RenameVariable(string oldName, string newName)
		{
			var newExpr = this.Copy(); //copy
			foreach (var token in newExpr.tokens.GetTokens())
			{
				if (token.Type == VariableTokenType && (token.Text.Substring(1) == oldName))
				{
					token.Text = "$" + newName;
				}
			}
			return newExpr;
		}

		/// <summary>
		/// Gives one pointer per variable occurrence, duplicates included. The getter returns the
		/// old name. The setter runs an undoable step that reads whatever expression is behind
		/// expressionPtr at that moment and stores its renamed copy.
		/// </summary>
		internal static IEnumerable<Pointer<string>> GetVariables(IUndoManagerProvider provider, Pointer<MicroflowExpression> expressionPtr)
		{
			var expression = expressionPtr.Get();
			if (expression == null)
			{
				return Enumerable.Empty<Pointer<string>>();
			}

			return expression.GetReferredVariables()
				.Select(oldName =>
				{
					return PointerUtil.New(() => oldName, (newName) =>
					{
						UndoManager.Do(provider, "rename variable '" + oldName + "' to '" + newName + "'", () =>
						{
							expressionPtr.Set(expressionPtr.Get().RenameVariable(oldName, newName));
						});
					});
				});
		}

		/// <summary>
		/// Every node of the given kind in the expression tree, in pre-order; none when the text
		/// did not parse.
		/// </summary>
		public IEnumerable<T> GetAllExprs<T>() where T : Expr
		{
			var found = new List<T>();
			this.expr?.ForEachExpr(e =>
			{
				if (e is T match)
				{
					found.Add(match);
				}
			});
			return found;
		}

		/// <summary>
		/// Each attribute the expression reads through a variable path, with the entity it is read
		/// from. Needs the context of PostProcess to resolve the variables; without it, none.
		/// </summary>
		public List<(IEntity Entity, AttributeIdentifier AttributeId)> FindReferencedAttributes()
		{
			var found = new List<(IEntity Entity, AttributeIdentifier AttributeId)>();
			ForEachPathStep((entity, step) =>
			{
				// Attribute steps whose Attribute is null are skipped, so unresolved attributes
				// are not returned.
				if (step is AttributeStep attributeStep && attributeStep.Attribute != null)
				{
					found.Add((entity, attributeStep.Attribute.Identifier));
				}
			});
			return found;
		}

		/// <summary>
		/// Each association the expression follows through a variable path, with the entity it is
		/// followed from.
		/// </summary>
		public List<(IEntity Entity, AssociationIdentifier AssociationId)> FindReferencedAssociations()
		{
			var found = new List<(IEntity Entity, AssociationIdentifier AssociationId)>();
			ForEachPathStep((entity, step) =>
			{
				// Both association steps and entity steps carry an association identifier, so both
				// are reported.
				if (step is AssociationStep associationStep)
				{
					found.Add((entity, associationStep.AssociationId));
				}
				else if (step is EntityStep entityStep)
				{
					found.Add((entity, entityStep.AssociationId));
				}
			});
			return found;
		}

		/// <summary>
		/// Walks the member path of every variable in the expression, handing each step the entity
		/// it starts from; a step whose entity cannot be resolved ends that path.
		/// </summary>
		private void ForEachPathStep(Action<IEntity, PathStep> action)
		{
			if (Context == null)
			{
				return;
			}
			foreach (var variableExpr in GetAllExprs<VariableExpr>())
			{
				var entity = variableExpr.GetContextEntity(Context);
				var step = variableExpr.Member;
				// Example: a variable with context entity A, whose member is an entity step
				// leading to B, whose member is an attribute step, calls action(A, entity step)
				// and then action(B, attribute step), and stops there. Only an entity step carries
				// the walk on.
				while (entity != null && step != null)
				{
					action(entity, step);
					if (step is EntityStep entityStep)
					{
						entity = entityStep.GetContextEntity(Context);
						step = entityStep.Member;
					}
					else
					{
						step = null;
					}
				}
			}
		}

		/// <summary>
		/// Reads the tokens, not the tree: one entry per variable token in text order, duplicates
		/// kept, with the first character dropped.
		/// </summary>
		public List<string> GetReferredVariables()
		{
			var referredVariables = new List<string>();
			foreach (var token in this.tokens.GetTokens())
			{
				if (token.Type == VariableTokenType)
				{
					referredVariables.Add(token.Text.Substring(1));
				}
			}
			return referredVariables;
		}

		/// <summary>
		/// A failed parse becomes its stored message at its range. A parsed tree is type-checked,
		/// and only a known result type is then compared with what the context expects.
		/// </summary>
		internal ErrorCollection CheckForErrors(IMicroflowExpressionContext context)
		{
			var errors = new ErrorCollection();
			if (this.expr != null)
			{
				var type = this.expr.Check(context, errors);
				if (type.IsKnown)
				{
					CheckType(errors, type);
				}
			}
			else
			{
				errors.LegacyAddError(this.errorText, this.errorRange);
			}
			return errors;
		}

		private void CheckType(ErrorCollection errors, DataType actualType)
		{
			// Uses the Context stored by PostProcess, not the context passed to CheckForErrors.
			// Without PostProcess, the expected-type comparison is skipped.
			if (Context != null)
			{
				var opError = this.Context.CheckType(actualType);
				if (opError.HasValue)
				{
					// A mismatch is reported over the range of the whole expression.
					errors.AddError(opError.Value, this.expr.Range);
				}
			}
		}

		/// <summary>
		/// The expression of a string literal holding the text (single quotes doubled); null text
		/// gives the expression empty.
		/// </summary>
		public static MicroflowExpression FromLiteralString(string text)
		{
			// A null string gives the expression text empty, not an empty string literal.
			if (text == null)
				return FromString("empty");
			// Single quotes are doubled before Quote, so it's becomes it''s and the text stays one
			// literal.
			return FromString(text.Replace("'", "''").Quote());
		}

		[FromStorage]
		public static MicroflowExpression FromString(string text)
		{
			// Blank or whitespace-only text is no expression: the caller gets null, not an error.
			if (text.Trim() == "")
			{
				return null;
			}

			MicroflowExpression microflowExpression;
			var tokens = new CommonTokenStream(CreateLexer(text));
			var microflowExpressionParser = new MicroflowExpressionParser(tokens);
			try
			{
				// Parsing uses a fresh default context; the context the checks use comes later
				// through PostProcess.
				microflowExpression = microflowExpressionParser.microflowExpression(new MicroflowExpressionContext());
			}
			catch (WrappedRecognitionException ex)
			{
				var err = ex.RecognitionException;
				var errMessage = microflowExpressionParser.GetErrorMessage(err, microflowExpressionParser.TokenNames);
				// The range starts at the failing line and column and spans the offending token's
				// text. It is 0 characters long when there is no token or no text.
				var range = new TextRange(err.Line, err.CharPositionInLine, err.Token?.Text?.Length ?? 0);

				microflowExpression = new MicroflowExpression(errMessage, range);
			}
			// Kept for both outcomes, so the token-based operations also work on expressions that
			// failed to parse.
			microflowExpression.tokens = tokens;
			return microflowExpression;
		}

		/// <summary>
		/// MicroflowExpressionLanguage uses this same lexer, so parsing, colouring and completion
		/// all tokenize text the same way.
		/// </summary>
		internal static MicroflowExpressionLexer CreateLexer(string text)
		{
			return new MicroflowExpressionLexer(new ANTLRStringStream(text));
		}
	}
}
