/*
 * Holds one parsed XPath constraint: the ANTLR token stream of its text, plus either the parsed
 * predicates or, after a syntax error, the error text and range. FromString is the entry point,
 * and ToString rebuilds the text from the tokens, with equality and hashing following that text.
 * Postprocess stores the context and projects each predicate. After that, Check and CheckForErrors
 * run the predicates' own checks and every registered IXPathConstraintChecker. Variable renaming
 * and lookup work on the tokens directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Antlr.Runtime;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Exceptions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.TextEditor;
using Zenranix.Modeler.Texts;

namespace Zenranix.Modeler.XPathConstraints
{
	public sealed class XPathConstraint
	{
		internal XPathConstraint()
		{
			this.Predicates = new List<XPathPredicate>();
			// Checkers are resolved once per instance at construction and reused by every
			// CheckForErrors call.
			this.checkers = ServiceLocator.ResolveAll<IXPathConstraintChecker>().ToList<IXPathConstraintChecker>();
		}

		/// <summary>
		/// Builds the invalid form: null Predicates makes IsValid false, and errorText and
		/// errorRange feed the CE6708 error in CheckForErrors.
		/// </summary>
		private XPathConstraint(string errorText, TextRange errorRange)
		{
			this.Predicates = null;
			this.errorText = errorText;
			this.errorRange = errorRange;
			this.checkers = ServiceLocator.ResolveAll<IXPathConstraintChecker>().ToList<IXPathConstraintChecker>();
		}

		/// <summary>
		/// Gets the list with predicates this XPath constraint consist of. Only if <see cref="IsValid">IsValid</see>
		/// returns true, the list contains a valid XPath constraint syntax.
		/// </summary>
		/// <returns>List with object that implement IXPathPredicate and represent the defined predicates.</returns>
		public List<XPathPredicate> Predicates { get; }

		/// <summary>
		/// Specifies if the XPathConstraint is well-formed.
		/// </summary>
		/// <returns>True if the parsed XPath constraint is valid, false otherwise.</returns>
		public bool IsValid => Predicates != null;

		/// <inheritdoc />
		public override bool Equals(object obj)
		{
			// Two constraints are equal when the texts rebuilt by ToString match character for
			// character.
			return obj is XPathConstraint constraint && ToString().Equals(constraint.ToString());
		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			return ToString().GetHashCode();
		}

		/// <summary>
		/// Gets the string representation of the xpath constraint
		/// </summary>
		/// <returns>string with the XPathConstraint.</returns>
		public override string ToString()
		{
			StringBuilder constraintBuilder = new StringBuilder();

			// Concatenates the text of every token in the stream, so the result reflects token
			// edits such as those made by RenameVariable.
			foreach (IToken token in tokens.GetTokens())
			{
				constraintBuilder.Append(token.Text);
			}

			return constraintBuilder.ToString();
		}

		public void CollectUsages(IDocumentObject origin, UsagesInfo usages, string propertyName)
		{
			CollectUsages(origin, usages, () => propertyName);
		}

		public void CollectUsages(IDocumentObject origin, UsagesInfo usages, Func<string> propertyName)
		{
			// An invalid constraint contributes no usages.
			if (this.Predicates == null)
			{
				return;
			}

			// Identifiers from all predicates are gathered first, then each is registered against
			// origin with the property-name callback.
			List<Identifier> identifiers = new List<Identifier>();
			foreach (XPathPredicate predicate in this.Predicates)
			{
				predicate.CollectIdentifiers(identifiers);
			}

			foreach (Identifier identifier1 in identifiers)
			{
				usages.AddUsage(origin, identifier1, propertyName);
			}
		}

		public void Check(IProblems problems, IDocumentObject origin, string propertyName = "")
		{
			Check(problems, origin, () => propertyName);
		}

		public void Check(IProblems problems, IDocumentObject origin, Func<string> getPropertyName)
		{
			// constraintContext is only set by Postprocess; without it nothing can be checked, and
			// CE0160 is reported instead.
			if (this.constraintContext == null)
			{
				problems.AddError(ProblemDescriptions.CE0160__COULD_NOT_CHECK_XPATH_CONSTRAINT).AtProperty(origin, getPropertyName);
                return;
			}
			// All errors found collapse into a single CE0161 problem on the property.
			if (CheckForErrors(this.constraintContext).HasErrors)
			{
				problems.AddError(ProblemDescriptions.CE0161__ERRORS_IN_XPATH_CONSTRAINT).AtProperty(origin, getPropertyName);
			}
		}

		public XPathConstraint RenameVariable(string oldName, string newName)
		{
			// Reparsing the current text gives a separate token stream, so the original constraint
			// is left unchanged and the renamed copy is returned.
			var xpathConstraint = FromString(ToString());
			foreach (var token in xpathConstraint.tokens.GetTokens())
			{
				// Variable tokens carry a leading "$": with oldName "Amount", the token "$Amount"
				// becomes "$" + newName, while "$AmountX" is left alone.
				if (token.Type == VariableTokenType
					&& token.Text.Substring(1) == oldName)
				{
					token.Text = "$" + newName;
				}
			}
			return xpathConstraint;
		}

		public List<string> GetReferredVariables()
		{
			var list = new List<string>();
			foreach (var token in tokens.GetTokens())
			{
				if (token.Type == VariableTokenType)
				{
					// A variable used twice appears twice in the list.
					list.Add(token.Text.Substring(1)); // trim first char, which is $
				}
			}
			return list;
		}

		/// <summary>
		/// Traverses through all elements, in order to ensure that projection (of the underlying object model) is performed.
		/// </summary>
		public void Postprocess(IXPathConstraintContext context)
		{
			// The context is kept even when Predicates is null. Check on an invalid constraint
			// therefore still reaches CheckForErrors, where the CE6708 error leads to CE0161.
			this.constraintContext = context;

			if (Predicates != null)
			{
				foreach (var predicate in Predicates)
				{
					predicate.Postprocess(context);
				}
			}
		}

		/// <summary>
		/// Checks errors in a given context
		/// </summary>
		public ErrorCollection CheckForErrors(IXPathConstraintContext context)
		{
			var result = new ErrorCollection();

			if (this.Predicates != null)
			{
				foreach (var predicate in this.Predicates)
				{
					predicate.Check(context, result);
				}
			}
			else
			{
				result.AddError(ProblemDescriptions.CE6708__INVALID_XPATH_EXPRESSION(errorText), errorRange);
			}

			// The registered checkers run for valid and invalid constraints alike, after the
			// predicate checks.
			checkers.ForEach(checker =>
			{
				checker.Check(this, context, result);
			});

			return result;
		}

		[FromStorage]
		public static XPathConstraint FromString(string text)
		{
			// Empty or whitespace-only text yields null rather than a constraint.
			if (text.Trim() == "")
			{
				return null;
			}

			XPathConstraint xPathConstraint;

			var constraint = new CommonTokenStream(CreateLexer(text)); 

			//check expression here
			var parser = new XPathConstraintParser(constraint);
			try
			{
				// Parsing uses a context with no container or entity that allows the current
				// object.
				xPathConstraint = parser.xPathConstraint(new XPathConstraintContext(null, null, true));
			}
			catch (WrappedRecognitionException e)
			{
				var exception = e.RecognitionException;
				// A syntax error becomes an invalid constraint whose range is the failing token's
				// line, column and text length, with length 0 when the token or its text is
				// missing.
				xPathConstraint = new XPathConstraint(parser.GetErrorMessage(exception, parser.TokenNames), new TextRange(exception.Line, exception.CharPositionInLine, exception.Token?.Text?.Length ?? 0));
			}

			// The token stream is attached in both outcomes, so ToString, GetReferredVariables and
			// RenameVariable also work on an invalid constraint.
			xPathConstraint.tokens = constraint;

			return xPathConstraint;
		}

		internal static XPathConstraintLexer CreateLexer(string text)
		{
			return new XPathConstraintLexer(new ANTLRStringStream(text));
		}

	    internal void ForEachExpr(Action<Expr> action)
	    {
	        this.Predicates.ForEach(p => p.ForEachExpr(action));
	    }

	    /// <summary>
	    /// RenameVariable and GetReferredVariables treat only tokens of this type as variables.
	    /// </summary>
	    private const int VariableTokenType = 13;

	    private IXPathConstraintContext constraintContext;

	    private CommonTokenStream tokens;

	    private readonly string errorText;
	    private readonly TextRange errorRange;
	    private readonly List<IXPathConstraintChecker> checkers;
	}
}
