/*
 * Wraps one parsed OQL query, or the parse error that stopped it, together with the token stream
 * it was lexed from. FromString lexes the text case-insensitively and parses it into a UnionQuery.
 * It attaches the tokens whether or not parsing succeeded, so ToString, Equals, GetHashCode and
 * InferParameters work from the token text even for an invalid query. PostProcess and
 * CollectUsages act on the UnionQuery and do nothing when parsing failed, while CheckForErrors
 * reports the stored parse error instead.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Antlr.Runtime;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataStorage.Oql.Ast;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.DataStorage.Oql
{
    public class OqlQuery
    {
        /// <summary>
        /// Assigned by FromString after parsing, whatever the outcome; ToString and InferParameters
        /// read it.
        /// </summary>
        private CommonTokenStream tokens;
        private readonly UnionQuery query;
        /// <summary>
        /// These two are set only when query is null; the valid-query constructor leaves both null.
        /// </summary>
        private readonly string errorText;
        private readonly TextRange errorRange;

        internal UnionQuery Query
        {
            get
            {
                return query;
            }
        }

        public bool IsValid
        {
            get
            {
                return query != null;
            }
        }

        internal OqlQuery(UnionQuery query)
        {
            this.query = query;
            errorText = null;
            errorRange = null;
        }

        private OqlQuery(string errorText, TextRange errorRange)
        {
            query = null;
            this.errorText = errorText;
            this.errorRange = errorRange;
        }

        /// <summary>
        /// Equality and hashing both use the concatenated token text, so two queries parsed from
        /// identical text are equal and hash alike, which keeps the two overrides consistent.
        /// </summary>
        public override bool Equals(object obj)
        {
            OqlQuery oqlQuery = obj as OqlQuery;
            if (oqlQuery == null)
                return false;
            else
                return ToString().Equals(oqlQuery.ToString());
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (IToken token in tokens.GetTokens())
                stringBuilder.Append(token.Text);
            return stringBuilder.ToString();
        }

        internal void PostProcess(OqlQueryContext context)
        {
            if (query == null)
                return;
            query.PostProcess(context, new OqlScope());
        }

        internal void CollectUsages(IDocumentObject origin, UsagesInfo usages)
        {
            if (query == null)
                return;
            List<Identifier> identifierList = new List<Identifier>();
            query.CollectIdentifiers(identifierList);
            foreach (Identifier identifier in identifierList)
                usages.AddUsage(origin, identifier, "");
        }

        /// <summary>
        /// Condenses any number of OQL errors into a single CE0174 problem placed at origin; the
        /// individual messages are available only through CheckForErrors.
        /// </summary>
        internal void Check(IProblems problems, IDocumentObject origin)
        {
            if (!CheckForErrors(origin).HasErrors)
                return;
            problems.AddError(ProblemDescriptions.CE0174__ERRORS_IN_OQL_QUERY).At(origin);
        }

        internal ErrorCollection CheckForErrors(IHasContext context)
        {
            ErrorCollection errorCollection = new ErrorCollection();
            if (query != null)
            {
                query.CheckForErrors(context, errorCollection);
                // The first select query sets the result's column names, so each of its columns
                // needs a name; the break means only one error is added however many columns lack
                // one.
                foreach (SelectColumn column in query.SelectQueries[0].Select.Columns)
                {
                    if (column.GetColumnName() == null)
                    {
                        errorCollection.LegacyAddError("All columns of the first select query must be a simple name or have an alias.", TextRange.Empty);
                        break;
                    }
                }
            }
            else
                errorCollection.LegacyAddError(errorText, errorRange);
            return errorCollection;
        }

        internal List<string> GetColumnNames()
        {
            if (!IsValid)
                return new List<string>();
            else
                return query.SelectQueries[0].GetColumnNames();
        }

        /// <summary>
        /// Each token of type 44 yields a parameter named by its text minus the first character and
        /// typed Unknown; repeats of a name collapse into one entry because the indexer overwrites.
        /// </summary>
        internal Dictionary<string, DataType> InferParameters()
        {
            Dictionary<string, DataType> dictionary = new Dictionary<string, DataType>();
            foreach (IToken token in tokens.GetTokens())
            {
                if (token.Type == 44)
                    dictionary[token.Text.Substring(1)] = DataType.Unknown;
            }
            return dictionary;
        }

        [FromStorage]
        public static OqlQuery FromString(string text)
        {
            // Blank or whitespace-only text means no query, so null is returned rather than an
            // invalid OqlQuery.
            if (text.Trim() == "")
                return null;
            CommonTokenStream commonTokenStream = new CommonTokenStream(OqlQuery.CreateLexer(text));
            OqlParser oqlParser = new OqlParser(commonTokenStream);
            OqlQuery oqlQuery;
            try
            {
                // This context wraps no other context, so GetProject on it returns null during
                // parsing.
                oqlQuery = oqlParser.oqlQuery(new OqlQueryContext(null));
            }
            catch (WrappedRecognitionException ex)
            {
                RecognitionException recognitionException = ex.RecognitionException;
                // Length of the offending token's text, or 0 when the exception has no token or
                // the token has no text; together with line and column it forms the error's
                // TextRange.
                int length = recognitionException.Token == null ? 0 : recognitionException.Token.Text == null ? 0 : recognitionException.Token.Text.Length;
                oqlQuery = new OqlQuery(oqlParser.GetErrorMessage(recognitionException, oqlParser.TokenNames), new TextRange(recognitionException.Line, recognitionException.CharPositionInLine, length));
            }
            oqlQuery.tokens = commonTokenStream;
            return oqlQuery;
        }

        internal static OqlLexer CreateLexer(string text)
        {
            return new OqlLexer(new CaseInsensitiveStringStream(text));
        }
    }
}
