/*
 * Wraps a parsed OQL union query together with the token stream it was parsed from and any parse
 * errors. The query text is rebuilt from the tokens, and equality and hashing compare that rebuilt
 * text. FromString produces instances. When the query is valid, PostProcess, CheckForErrors and
 * the column methods work on the syntax tree, while InferParameters reads the tokens directly.
 * FindCycle follows view entities breadth-first through the entity identifiers that CollectUsages
 * reports for each entity's own query.
 */
using Antlr4.Runtime;
using Antlr4.Runtime.Misc;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataStorage;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Oql.Ast;
using Zenranix.Modeler.Oql.Parser;
using Zenranix.Modeler.Parsers;
using static Zenranix.Modeler.Parsers.AntlrToken;
using static Zenranix.Modeler.Parsers.ASTBuilder;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility.Expressions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Zenranix.Modeler.Oql
{
	public class OqlQuery
	{
		/// <summary>
		/// Null when parsing failed, because FromString then passes null here.
		/// </summary>
		private readonly UnionQuery query;
		private readonly List<ParseError> parseErrors;
		private ITextTokenStream TokenStream { get; }

		internal OqlQuery(UnionQuery query, ITextTokenStream tokenStream,
			List<ParseError>? parseErrors = null)
		{
			this.query = query;
			TokenStream = tokenStream;
			this.parseErrors = parseErrors ?? new List<ParseError>();
		}

		public UnionQuery Query { get => query; }
		/// <summary>
		/// Both conditions are needed: a tree may exist even when there were parse errors. The
		/// error and column methods return empty results when this is false.
		/// </summary>
		public bool IsValid => query != null && parseErrors.Count == 0;

		public override bool Equals(object? obj)
		{
			// Two queries are equal when their tokens concatenate to the same text, regardless of
			// how their trees differ.
			return obj is OqlQuery other && ToString().Equals(other.ToString());
		}

		public override int GetHashCode() => ToString().GetHashCode();

		public override string ToString()
		{
			var sb = new StringBuilder();
			TokenStream.Tokens.ForEach(token => sb.Append(token.Text));
			return sb.ToString();
		}

		public void PostProcess(OqlQueryContext context)
		{
			// Post-processing starts from a fresh root scope with no parent.
			query?.PostProcess(context, new OqlScope());
		}

		/// <summary>
		/// Every identifier found in the tree is reported with the same origin and property name. A
		/// null query reports nothing.
		/// </summary>
		public void CollectUsages(AddUsageCallback addUsage,
			IDocumentObject origin,
			string propertyName = "")
		{
			if (query == null)
			{
				return;
			}
			var identifiers = new List<Identifier>();
			query.CollectIdentifiers(identifiers);
			foreach (var identifier in identifiers)
			{
				addUsage(origin, identifier, propertyName);
			}
		}

		/// <summary>
		/// Each queue entry carries the path from the start to that entity, excluding the start
		/// itself. An entity yields no identifiers unless its source is an OQL view entity whose
		/// document resolves to a ViewEntitySourceDocument. For example, if A uses B and B uses A,
		/// the search dequeues A, enqueues (B, [B]), then dequeues B, finds A and returns [B, A].
		/// Null means no path leads back to the start.
		/// </summary>
		public IEnumerable<EntityIdentifier>? FindCycle(IEntity startingPoint)
		{
			var rootEntityId = startingPoint.Identifier;
			var queue = new Queue<(EntityIdentifier entityIdentifier, List<EntityIdentifier> pathToOrigin)>(
				new[] { (rootEntityId, new List<EntityIdentifier>()) }
			);
			// The start is marked visited so it is never enqueued. Meeting it again ends the
			// search as a cycle.
			var visited = new HashSet<EntityIdentifier> { rootEntityId };

			while (queue.Count != 0)
			{
				// ReSharper disable once VariableHidesOuterVariable
				var (entityId, pathToOriginBefore) = queue.Dequeue();
				var entity = entityId.Resolve(startingPoint);
				var oql = ((entity?.Source as OqlViewEntitySource)?.SourceDocumentId?.ResolveAsDocument(entity) as ViewEntitySourceDocument)?.Oql;
				var usedEntityIds = oql?.UsedEntityIdentifiers(startingPoint);

				if (usedEntityIds == null) continue;
				foreach (var usedEntityId in usedEntityIds)
				{
					if (usedEntityId == rootEntityId)
					{
						return pathToOriginBefore.Append(usedEntityId);
					}

					if (!visited.Add(usedEntityId)) continue;
					// ToList copies the path, so sibling branches never share a list.
					queue.Enqueue((usedEntityId, pathToOriginBefore.Append(usedEntityId).ToList()));
				}
			}

			return null;
		}

		private List<EntityIdentifier> UsedEntityIdentifiers(IDocumentObject origin)
		{
			var entityIdentifiers = new List<EntityIdentifier>();
			CollectUsages((_, identifier, _, _, _, _, _) =>
			{
				if (identifier is EntityIdentifier entityIdentifier)
				{
					entityIdentifiers.Add(entityIdentifier);
				}
			}, origin);
			return entityIdentifiers;
		}

		/// <summary>
		/// All error texts are joined with " - " into a single problem attached to origin. The
		/// return value is true only when there were no errors.
		/// </summary>
		public bool Check(IProblems problems, IDocumentObject origin, OqlQueryContext context)
		{
			var errors = CheckForErrors(context);
			if (errors.HasErrors)
			{
				var friendlyErrorMessage = errors.Errors.Select(error => error.Text).Separated(" - ");
				problems.AddError(ProblemDescriptions.CE0174__ERRORS_IN_OQL_QUERY(friendlyErrorMessage)).At(origin);
			}

			return !errors.HasErrors;
		}

		/// <summary>
		/// A valid query is checked through its tree, and then each column of the first select is
		/// checked. An invalid query reports only its parse errors, each at its own line, column
		/// and length.
		/// </summary>
		public ErrorCollection CheckForErrors(OqlQueryContext context)
		{
			var errors = new ErrorCollection();
			if (IsValid)
			{
				query.CheckForErrors(context, errors);
				Query.SelectQueries[0].Select.Columns.ForEach(
					column =>
					{
						var error = CheckMemberColumn(column);
						if (!error.IsEmpty)
						{
							errors.AddError(ProblemDescriptions.CE6773__OQL_QUERY_ALL_COLUMNS_FIRST_SELECT_MUST_HAVE_CORRECT_NAME(error.ToString()),
								column.Range);
						}
					});
			}
			else
			{
				parseErrors.ForEach(e =>
					errors.LegacyAddError(Localizations.NotI18n(e.Message), new TextRange(e.Line, e.Column, e.Length)));
			}

			return errors;
		}

		/// <summary>
		/// An empty result means the column passed. A column without a plain name fails unless it
		/// is an association. Dotted or missing aliases skip the name rules, and any other alias is
		/// validated with NameConfig.StrictMaxLength255.
		/// </summary>
		private static LocalizableString CheckMemberColumn(SelectColumn column)
		{
			if (column is EmptySelectColumn)
			{
				return null!;
			}

			if (column.GetColumnName() == null && !column.IsAssociation)
			{
				return "An attribute must have a simple name or an alias.";
			}

			if (column.Alias == null || column.Alias.Contains('.'))
			{
				return null!;
			}

			var result = NameUtil.IsValidName(NameConfig.StrictMaxLength255, column.Alias!);
			return result.Failed ? result.ErrorMessage : LocalizableString.Empty;
		}

		public List<string> GetColumnNames()
		{
			return !IsValid ? new List<string>() : Query.SelectQueries[0].GetColumnNames();
		}

		public IEnumerable<QueryColumn> GetQueryColumns(IHasContext context)
		{
			if (!IsValid)
			{
				return Enumerable.Empty<QueryColumn>();
			}
			return query.GetQueryColumns(context);
		}

		/// <summary>
		/// Each VARIABLE token becomes a key with its first character dropped and type Unknown. A
		/// variable that occurs more than once gives a single entry.
		/// </summary>
		public Dictionary<string, DataType> InferParameters()
		{
			var result = new Dictionary<string, DataType>();
			TokenStream.Tokens.Where(token => token.Type == OQLGrammarLexer.VARIABLE).ForEach(token =>
			{
				var text = token.Text;
				result[text.Substring(1, text.Length - 1)] = DataType.Unknown;
			});
			return result;
		}

		/// <summary>
		/// Blank or whitespace-only text gives null. Any other text gives an instance even when
		/// parsing failed, so callers detect the failure through IsValid or CheckForErrors.
		/// </summary>
		[FromStorage]
		public static OqlQuery? FromString(string? text)
		{
			if (text!.Trim() == "")
			{
				return null;
			}

			var parseResult = OqlParser.ParseOqlQuery(text);
			var tokenStream = AntlrToken.Stream.From(parseResult.Tokens);
			return new OqlQuery(parseResult.IsSuccess ? parseResult.Value : null!, tokenStream, parseResult.ParseErrors);
		}
	}
}
