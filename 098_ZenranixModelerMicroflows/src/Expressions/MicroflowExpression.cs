/*
 * Wraps one microflow expression as its token stream plus either a parsed expression tree or the
 * first parse error, and FromString creates it from stored text. Text identity comes from the
 * tokens, so equality, hashing and variable renaming work on tokens rather than on the tree.
 * PostProcess must run before Check because it stores the context that Check and the expected-type
 * check depend on. Without that context, Check reports only that the expression could not be
 * checked. Other helpers collect referenced identifiers and variable names, offer undoable rename
 * pointers, and read constant integer values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Parsers;
using Zenranix.Modeler.Parsers.ASTBuilder;
using Zenranix.Modeler.Parsers.AntlrToken;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;
using Zenranix.Modeler.Internationalization;
using Zenranix.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Common.Util;

namespace Zenranix.Modeler.Microflows.Expressions
{
	public class MicroflowExpression
	{
		/// <summary>
		/// Tokens of this type are treated as variable references; their text starts with a
		/// one-character prefix, which is stripped with Substring(1) and written back as "$".
		/// </summary>
		private const int VariableTokenType = 37;

		private readonly ITextTokenStream tokens;

		private readonly Expr expr;
		private readonly string errorText;
		private readonly TextRange errorRange;

		[CanBeNull]
		public IMicroflowExpressionContext Context { get; private set; }

		/// <summary>
		/// Successful parse: the tree is set and both error fields stay null.
		/// </summary>
		internal MicroflowExpression(Expr expr, ITextTokenStream tokens) {
			this.expr = expr;
			this.errorText = null;
			this.errorRange = null;

			this.tokens = tokens;
		}

		/// <summary>
		/// Failed parse: there is no tree, and CheckForErrors replays this message and range.
		/// </summary>
		private MicroflowExpression(string errorText, TextRange errorRange, ITextTokenStream tokens) {
			this.expr = null;
			this.errorText = errorText;
			this.errorRange = errorRange;

			this.tokens = tokens;
		}

		internal bool IsEnumerationValue => (expr is EnumerationValueExpr);

		public bool IsVariable => (expr is VariableExpr);

		internal bool IsToken => (expr is RuntimeTokenExpr);

		[CanBeNull]
		public Expr Expr => expr;

		public override bool Equals(object obj) {
			if (!(obj is MicroflowExpression)) {
				return false;
			}
			var other = (MicroflowExpression) obj;
			// Compares source text, so two expressions with the same text are equal even if only
			// one of them carries a context.
			return ToString().Equals(other.ToString());
		}

		public override int GetHashCode() {
			return ToString().GetHashCode();
		}

		[NotNull]
		public override string ToString()
		{
			return tokens.GetText();
		}

		public DataType GetExpressionType(IMicroflowExpressionContext context)
		{
			// Errors go into a throwaway collection, and a failed parse yields DataType.Unknown.
			return expr?.Check(context, new ErrorCollection()) ?? DataType.Unknown;
		}

		internal string GetEnumerationValueName()
		{
			if (IsEnumerationValue)
				return ((EnumerationValueExpr)expr).EnumerationValueName;
			// Any other kind of expression returns an empty name.
			return "";
		}

		public void PostProcess(IMicroflowExpressionContext context)
		{
			Context = context;

			// Stores the context first, then lets every sub-expression resolve against it.
			expr?.ForEachExpr(e => e.Postprocess(context));
		}

		public void CollectUsages(AddUsageCallback addUsage, IDocumentObject origin, string propertyName = "", Func<string> getPropertyName = null)
		{
			foreach (Identifier identifier in GetReferredIdentifiers())
			{
				addUsage(origin, identifier, propertyName, getPropertyName, null, true);
			}
		}

		public IEnumerable<Identifier> GetReferredIdentifiers()
		{
			if (expr == null)
				return Array.Empty<Identifier>();

			List<Identifier> identifiers = new List<Identifier>();
			expr.ForEachExpr(e => e.CollectIdentifiers(identifiers));
			return identifiers;
		}

		public void Check(IDocumentObject origin, IProblems problems, string propertyName = "")
		{
			CheckProperty(origin, problems, () => propertyName);
		}

		public void CheckProperty(IDocumentObject origin, IProblems problems, Func<string> getPropertyName)
		{
			Check(problems, problem => problem.AtProperty(origin, getPropertyName));
		}

		public void CheckLocation(IDocumentObject origin, IProblems problems, Func<string> getLocationDetails)
		{
			Check(problems, problem => problem.At(origin, getLocationDetails()));
		}

		private void Check(IProblems problems, Action<IProblem> addLocation)
		{
			if (Context == null)
			{
				// Without a stored context this single error is all that gets reported.
				addLocation(problems.AddError(ProblemDescriptions.CE0116__COULD_NOT_CHECK_EXPRESSION));
				return;
			}

			ErrorCollection errors = CheckForErrors(Context);
			// Errors and deprecations are checked independently, so one expression can add both an
			// error and a deprecation.
			if (errors.HasErrors)
			{
				addLocation(problems.AddError(ProblemDescriptions.CE0117__ERRORS_IN_MICROFLOW_EXPRESSION));
			}
			if (errors.HasDeprecations)
			{
				addLocation(problems.AddDeprecation(ProblemDescriptions.CE9809__DEPRECATIONS_IN_EXPRESSIONS));
			}
		}

		[Pure]
		public MicroflowExpression RenameVariable(string oldName, string newName)
		{
			// Edits only the copy's tokens and only exact name matches, so renaming Order changes
			// $Order but leaves $OrderLine alone.
			MicroflowExpression result = this.Copy();
			foreach (ITextToken token in result.tokens)
			{
				if (token.Type == VariableTokenType && token.Text.Substring(1) == oldName)
				{
					token.Text = "$" + newName;
				}
			}
			return result;
		}

		public static IEnumerable<Pointer<string>> GetVariables(IUndoManagerProvider provider, Pointer<MicroflowExpression> expressionPtr)
		{
			MicroflowExpression expression = expressionPtr.Get();
			if (expression == null)
				return Enumerable.Empty<Pointer<string>>();

			// Yields one pointer per variable token, so a variable used twice gives two pointers.
			// Setting a pointer re-reads the current expression and replaces it with a renamed
			// copy inside a single undo step.
			return from oldName in expression.GetReferredVariables()
				   select PointerUtil.New(() => oldName,
										  newName =>
											  {
												  UndoManager.Do(provider, "rename variable '{0}' to '{1}'".I18n(oldName, newName), () =>
													  {
														  expressionPtr.Set(expressionPtr.Get().RenameVariable(oldName, newName));
													  });
											  });
		}

		public List<string> GetReferredVariables()
		{
			List<string> result = new List<string>();
			foreach (ITextToken token in tokens)
			{
				if (token.Type == VariableTokenType)
				{
					// Drops the prefix character and keeps duplicates in source order.
					result.Add(token.Text.Substring(1));
				}
			}
			return result;
		}

		public ErrorCollection CheckForErrors(IMicroflowExpressionContext context)
		{
			ErrorCollection errors = new ErrorCollection();
			if (expr != null)
			{
				DataType t = expr.Check(context, errors);
				// The expected-type check is skipped for unknown types, and it uses the context
				// stored by PostProcess rather than the argument.
				if (t.IsKnown)
					this.CheckType(errors, t);
			}
			else
			{
				// A parse failure contributes its message and position instead of a type check.
				errors.LegacyAddError(errorText, errorRange);
			}
			return errors;
		}

		public DataType GetActualType(IMicroflowExpressionContext context)
		{
			return expr?.Check(context, new ErrorCollection()) ?? DataType.Unknown;
		}

		private void CheckType(ErrorCollection errors, DataType actualType)
		{
			if (this.Context != null)
			{
				Option<ProblemDescription> problem = this.Context.CheckType(actualType);
				if (problem.HasValue)
				{
					// The problem is placed over the range of the whole expression.
					errors.AddError(problem.Value, this.expr.Range);
				}
			}
		}

		[FromStorage]
		[CanBeNull]
		public static MicroflowExpression FromString(string text)
		{
			// Blank or whitespace-only text means there is no expression at all.
			if (text.Trim() == "")
				return null;
			
			ParseResult<Expr> result = MicroflowExpressionParser.ParseExpression(text, null);
			if (result.IsSuccess)
			{
				return new MicroflowExpression(result.Value, Stream.From(result.Tokens));
			}
			else
			{
				// Only the first parse error is kept; the tokens are stored even on failure, so
				// ToString still returns the text.
				ParseError error = result.ParseErrors.First();
				return new MicroflowExpression(error.Message, new TextRange(error.Line, error.Column, error.Length), Stream.From(result.Tokens));
			}
		}

		public static MicroflowExpression FromLiteralString(string text)
		{
			if (text == null)
				return FromString("empty");
			// Doubles each apostrophe before quoting, e.g. it's becomes it''s.
			return FromString(StringUtil.Quote(text.Replace("'", "''")));
		}

		public static Option<Int64> GetConstantLongFromMicroflowExpression(MicroflowExpression expr)
		{
			return GetConstantLongFromMicroflowExpressionHelper(expr.Expr, false);
		}

		private static Option<Int64> GetConstantLongFromMicroflowExpressionHelper(Expr expr, Boolean negative)
		{
			if(expr is LiteralExpr literal && literal.Value is Int64 value)
			{
				// The flag set by enclosing unary minuses decides the sign: 7 under one minus
				// gives -7.
				return Option.From(negative ? -value : value);
			}

			if (expr is FunctionCallExpr call && call.FunctionName == "-" && call.Arguments.Count == 1)
			{
				// Each unary minus toggles the flag, so -(-5) yields 5; any other shape, including
				// the null tree of a failed parse, gives Option.None.
				return GetConstantLongFromMicroflowExpressionHelper(call.Arguments[0], !negative);
			}

			return Option.None;
		}
	}
}
