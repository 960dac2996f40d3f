/*
 * Holds an XPath constraint parsed from text. FromString keeps the predicates and token stream on
 * success, and the tokens plus the first parse error on failure. ToString, Equals and GetHashCode
 * all use the token stream's text, so two constraints are equal exactly when their text matches.
 * Postprocess must be called with a context before Check, which otherwise reports CE0160.
 * CheckForErrors checks each predicate, or reports the stored parse error, and then runs every
 * resolved IXPathConstraintChecker. $variable tokens are found by token type, which drives
 * RenameVariable and GetReferredVariables.
 */
namespace Zenranix.Modeler.XPathConstraints
{
    using Zenranix.Common;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Parsers;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Utility.DIContainer;
    using Zenranix.Modeler.Utility.Expressions;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Represents a parsed XPath constraint
    /// </summary>
    public sealed class XPathConstraint
    {
        /// <summary>
        /// Tokens of this type are what VariableTokens treats as $variable references.
        /// </summary>
        private const int VariableTokenType = 32;

        /// <summary>
        /// Set only by the error constructor; CheckForErrors reports them for a constraint that did
        /// not parse.
        /// </summary>
        string errorText;
        TextRange errorRange;
        /// <summary>
        /// Resolved from the service locator in each constructor, so every instance holds the
        /// checkers registered at that moment.
        /// </summary>
        List<IXPathConstraintChecker> checkers;

        ITextTokenStream TokenStream { get; }

        [CanBeNull]
        public IXPathConstraintContext Context { get; private set; }

        XPathConstraint(List<XPathPredicate> predicates, ITextTokenStream tokens)
        {
            Predicates = predicates;
            TokenStream = tokens;
            errorText = null;
            errorRange = null;
            checkers = ServiceLocator.ObsoleteResolveAll<IXPathConstraintChecker>().ToList();
        }

        /// <summary>
        /// Leaves Predicates null, which makes IsValid false while ToString still returns the
        /// original text.
        /// </summary>
        XPathConstraint(string errorText, TextRange errorRange, ITextTokenStream tokens)
        {
            Predicates = null;
            TokenStream = tokens;
            this.errorText = errorText;
            this.errorRange = errorRange;
            checkers = ServiceLocator.ObsoleteResolveAll<IXPathConstraintChecker>().ToList();
        }

        public List<XPathPredicate> Predicates { get; }

        public bool IsValid => Predicates != null;

        public override bool Equals(object obj)
        {
            // Comparison is by exact text, so constraints differing only in whitespace are
            // unequal; GetHashCode uses the same text to stay consistent.
            return obj is XPathConstraint other && ToString().Equals(other.ToString());
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public override string ToString()
        {
            return TokenStream.GetText();
        }

        /// <summary>
        /// The constraint on one line for messages: longer text is cut so that, with the closing "]",
        /// it keeps to maxLength.
        /// </summary>
        public string ToShortString(int maxLength)
        {
            var text = ToString().Replace("\n", " ");
            // Newlines become spaces first. A 17-character constraint with maxLength 10 goes to
            // TruncateWithEllipsis(9) and then gets "]" appended.
            return text.Length <= maxLength ? text : text.TruncateWithEllipsis(maxLength - 1) + "]";
        }

        public void CollectUsages(AddUsageCallback addUsage, IDocumentObject origin, string propertyName)
        {
            CollectUsages(addUsage, origin, () => propertyName);
        }

        public void CollectUsages(AddUsageCallback addUsage, IDocumentObject origin, Func<string> getPropertyName)
        {
            // An unparsed constraint reports no usages, since it has no predicates to walk.
            if (Predicates == null)
                return;  // ignore these corner cases for usages

            var identifiers = new List<Identifier>();
            CollectIdentifiers(identifiers);
            foreach (var node in identifiers)
                addUsage(origin, node, "", getPropertyName);
        }

        /// <summary>
        /// Requires a parsed constraint: Predicates is null otherwise and the loop throws, so
        /// callers should check IsValid first.
        /// </summary>
        public void CollectIdentifiers(List<Identifier> identifiers)
        {
            foreach (var predicate in Predicates)
                predicate.CollectIdentifiers(identifiers);
        }

        public void Check(IProblems problems, IDocumentObject origin, string propertyName = "")
        {
            Check(problems, origin, () => propertyName);
        }

        public void Check(IProblems problems, IDocumentObject origin, Func<string> getPropertyName)
        {
            // A null Context means Postprocess was never called.
            if (Context == null)
            {
                problems.AddError(ProblemDescriptions.CE0160__COULD_NOT_CHECK_XPATH_CONSTRAINT).AtProperty(origin, getPropertyName);
                return;
            }
            // A single CE0161 is added however many errors CheckForErrors finds.
            if (CheckForErrors(Context).HasErrors)
                problems.AddError(ProblemDescriptions.CE0161__ERRORS_IN_XPATH_CONSTRAINT).AtProperty(origin, getPropertyName);
        }

        /// <summary>
        /// Rebuilt from the token stream on every access.
        /// </summary>
        IList<ITextToken> VariableTokens
        {
            get
            {
                // find all tokens that use variables (these become string literals, which would change the constraint)
                return TokenStream.Where(t => t.Type == VariableTokenType).ToList();
            }
        }

        public XPathConstraint RenameVariable(string oldName, string newName)
        {
            // Re-parsing the text gives a separate token stream, so editing its tokens leaves this
            // instance untouched. For example, renaming "Limit" to "Max" turns "$Limit" into
            // "$Max" in the copy only.
            var renamedCopy = FromString(ToString()); // don't rename predicates in place, to avoid issues during modeler copy-paste
            foreach (var node in renamedCopy.VariableTokens)
                if (node.Text.Substring(1) == oldName)  // '$'
                    node.Text = '$' + newName;
            return renamedCopy;
        }

        /// <summary>
        /// Whether a token of the constraint (a string literal such as '[%CurrentObject%]') names
        /// the runtime token.
        /// </summary>
        public bool UsesRuntimeToken(string token)
        {
            // A substring match on each token's text, so a token that merely contains the
            // expression also counts.
            return TokenStream.Any(t => t.Text.Contains(token.ToTokenExpression()));
        }

        /// <summary>
        /// Array of referred $Variable names, without the '$'
        /// </summary>
        public List<string> GetReferredVariables()
        {
            // One entry per occurrence, duplicates kept: "$Limit" twice yields ["Limit", "Limit"].
            return VariableTokens.Select(t => t.Text.Substring(1)).ToList(); // strip '$'
        }

        public void Postprocess(IXPathConstraintContext context)
        {
            // Context is stored even for an unparsed constraint, so Check can still run and report
            // its parse error.
            Context = context;

            if (Predicates == null)
                return;

            foreach (var predicate in Predicates)
                predicate.Postprocess(context);
        }

        public ErrorCollection CheckForErrors(IXPathConstraintContext context)
        {
            var errors = new ErrorCollection();
            if (Predicates != null)
            {
                foreach (var predicate in Predicates)
                    predicate.Check(context, errors);
            }
            else
            {
                errors.AddError(ProblemDescriptions.CE6708__INVALID_XPATH_EXPRESSION(errorText), errorRange);
            }

            // Checkers run for parsed and unparsed constraints alike and add to the same
            // collection.
            checkers.ForEach(checker => checker.Check(this, context, errors));

            return errors;
        }

        [FromStorage]
        public static XPathConstraint FromString(string text)
        {
            // Blank text yields null instead of an instance, so callers must handle null; the text
            // itself must not be null.
            if (text.Trim() == "")
                return null;
            var parseResult = XPathParser.ParseConstraint(text);

            if (parseResult.IsSuccess)
                return new XPathConstraint(parseResult.Value, AntlrToken.Stream.From(parseResult.Tokens));

            // report first parse error
            var error = parseResult.ParseErrors.First();
            return new XPathConstraint(error.Message, new TextRange(error.Line, error.Column, error.Length), AntlrToken.Stream.From(parseResult.Tokens));
        }

        internal void ForEachExpr(Action<Expr> action)
        {
            // Needs non-null Predicates; GetAllExprs checks this before calling.
            Predicates.ForEach(p => p.ForEachExpr(action));
        }

        /// <summary>
        /// Every node of the given kind in the predicates, in pre-order; none when the constraint
        /// did not parse.
        /// </summary>
        public IEnumerable<T> GetAllExprs<T>() where T : Expr
        {
            var found = new List<T>();
            if (Predicates != null)
                ForEachExpr(e =>
                {
                    if (e is T match)
                        found.Add(match);
                });
            return found;
        }
    }
}
