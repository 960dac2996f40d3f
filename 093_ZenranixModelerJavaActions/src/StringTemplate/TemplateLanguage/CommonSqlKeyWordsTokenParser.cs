/*
 * Finds SQL keywords in text and reports each one as a Keyword token at its match index. All
 * keywords are joined into one case-insensitive alternation regex bounded by \b. It is built on
 * first use, and multi-word keywords accept any whitespace between their words.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.JavaActions.StringTemplate.TemplateLanguage
{
	public class CommonSqlKeyWordsTokenParser : ITokenParser
	{
		private const RegexOptions DefaultRegexOptions =
			RegexOptions.IgnoreCase | RegexOptions.Compiled;
		/// <summary>
		/// Used to turn each space inside a keyword into \s+.
		/// </summary>
		private static readonly Regex whiteSpaceRegex = new Regex(@"\s+", RegexOptions.Compiled);

		/// <summary>
		/// Results are yielded lazily with original casing and spacing. For "select * from t order
		/// by x" this yields "select" at 0, "from" at 9 and "order  by" at 16.
		/// </summary>
		public IEnumerable<ParseResult> Parse(string text)
		{
			MatchCollection keywordMatches = keywordsRegex.Value.Matches(text);

			foreach (Match keywordMatch in keywordMatches)
			{
				yield return new ParseResult(
					keywordMatch.Index,
					new Token(keywordMatch.Value, TokenType.Keyword));
			}
		}

		private static IEnumerable<string> ConvertKeywordsToPatterns(IEnumerable<string> keywords)
		{
			return keywords.Select(keyword => whiteSpaceRegex.Replace(keyword, @"\s+"));
		}

		/// <summary>
		/// Both regex and list are Lazy because static fields initialise in declaration order:
		/// lazyKeywords is still null here and is read only when first used.
		/// </summary>
		private static readonly Lazy<Regex> keywordsRegex =
				new Lazy<Regex>(() =>
						new Regex(@"\b(" + string.Join("|", ConvertKeywordsToPatterns(lazyKeywords.Value)) + @")\b",
							DefaultRegexOptions));
		
		/// <summary>
		/// "UNION ALL" precedes "UNION" because alternation takes the first fitting branch;
		/// reversed, "UNION ALL" would match only "UNION".
		/// </summary>
		private static readonly Lazy<string[]> lazyKeywords = new Lazy<string[]>(() => new[]
		{
			"UNION ALL",
			"ALTER",
			"AND",
			"AS",
			"BEGIN",
			"BETWEEN",
			"BIGINT",
			"BINARY",
			"BLOB",
			"BOOLEAN",
			"ORDER BY",
			"PARTITION BY",
			"CALL",
			"CASE",
			"CAST",
			"CHAR",
			"CHARACTER",
			"CLOB",
			"CLOSE",
			"COLUMN",
			"COMMIT",
			"CONSTRAINT",
			"CONTINUE",
			"CREATE",
			"CROSS",
			"CURSOR",
			"DATE",
			"DAY",
			"DEALLOCATE",
			"DECIMAL",
			"DECLARE",
			"DEFAULT",
			"DELETE",
			"DISTINCT",
			"DOUBLE",
			"DROP",
			"ELSE",
			"END",
			"EXCEPT",
			"EXEC",
			"EXECUTE",
			"EXISTS",
			"FALSE",
			"FETCH",
			"FILTER",
			"FLOAT",
			"FOR",
			"FOREIGN",
			"FROM",
			"FULL",
			"FUNCTION",
			"GRANT",
			"GROUP",
			"GROUPING",
			"HAVING",
			"HOUR",
			"IDENTITY",
			"IN",
			"INNER",
			"INSERT",
			"INT",
			"INTEGER",
			"INTERSECT",
			"INTERVAL",
			"INTO",
			"IS",
			"JOIN",
			"KEY",
			"LARGE",
			"LEFT",
			"LIKE",
			"MATCH",
			"MINUTE",
			"MONTH",
			"NCHAR",
			"NCLOB",
			"NO",
			"NONE",
			"NOT",
			"NULL",
			"NUMERIC",
			"ON",
			"ONLY",
			"OPEN",
			"OR",
			"OUT",
			"OUTER",
			"OUTPUT",
			"OVER",
			"OVERLAPS",
			"PARAMETER",
			"PRECISION",
			"PRIMARY",
			"PROCEDURE",
			"RANGE",
			"REAL",
			"RECURSIVE",
			"REF",
			"REFERENCES",
			"REFERENCING",
			"RELEASE",
			"RESULT",
			"RETURN",
			"RETURNS",
			"REVOKE",
			"RIGHT",
			"ROLLBACK",
			"ROW",
			"ROWS",
			"SAVEPOINT",
			"SECOND",
			"SELECT",
			"SET",
			"SIMILAR",
			"SMALLINT",
			"SOME",
			"START",
			"TABLE",
			"THEN",
			"TIME",
			"TIMESTAMP",
			"TO",
			"TRIGGER",
			"TRUE",
			"UNION",
			"UNIQUE",
			"UPDATE",
			"UPPER",
			"USER",
			"USING",
			"VARCHAR",
			"WHEN",
			"WHERE",
			"WITH",
			"WITHIN",
			"YEAR",
		});
	}
}
