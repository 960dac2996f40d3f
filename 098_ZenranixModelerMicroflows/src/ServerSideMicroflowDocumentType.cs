/*
 * Decides whether a running project may take changed documents, and turns template text into
 * tokens. AllowUpdatingRunningProject starts from the after-startup and before-shutdown microflows
 * in the runtime settings, follows every server-side microflow they use, and refuses the update
 * when a changed document is among them. Tokenizer starts with the whole text as one unrecognized
 * token, and each ITokenParser splits what is still unrecognized around its matches.
 * ParameterPlaceholdersTemplateLanguage pairs it with a parser that finds unescaped "{n}"
 * placeholders. StringTemplate keeps its text as a plain undo-aware string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows
{
	/// <summary>
	/// Base for server-side microflow document types; the usages provider passed to the constructor
	/// is what AddReachable uses to find the microflows one flow refers to.
	/// </summary>
	public abstract class ServerSideMicroflowDocumentType<T> : MicroflowBaseDocumentType<T>
		where T : ServerSideMicroflow
	{
		private readonly IUsagesProvider usagesProvider;

		protected ServerSideMicroflowDocumentType (IUsagesProvider usagesProvider)
		{
			this.usagesProvider = usagesProvider;
		}

		/// <summary>
		/// Returns true only when no changed document ID belongs to either lifecycle microflow or
		/// to any server-side microflow reachable from them; with neither microflow set the set
		/// stays empty and the answer is true.
		/// </summary>
		public override bool AllowUpdatingRunningProject (IProject project, IEnumerable<Guid> changedDocumentsIDs, bool documentsWereDeleted)
		{
			IRuntimeSettings settings = project.Settings.RuntimeSettings;
			var startMicroflow = settings.AfterStartupMicroflowId;
			var stopMicroflow = settings.BeforeShutdownMicroflowId;

			var reachableFlowsIDs = new HashSet<Guid>();
			if (startMicroflow != null)
				AddReachable(IdentifierUtil.Resolve<IMicroflow>(startMicroflow, project), reachableFlowsIDs);

			if (stopMicroflow != null)
				AddReachable(IdentifierUtil.Resolve<IMicroflow>(stopMicroflow, project), reachableFlowsIDs);

			return !changedDocumentsIDs.Intersect(reachableFlowsIDs).Any();
		}

		private void AddReachable (IServerSideMicroflow flow, ISet<Guid> reachableFlowsIDs)
		{
			// HashSet.Add returns false for an ID already present, so a flow reached twice, or
			// microflows that refer to each other in a cycle, are walked once and the recursion
			// ends.
			if (!reachableFlowsIDs.Add(flow.ID))
				return; // already added

			// Each used identifier of a server-side microflow is resolved relative to this flow
			// and then walked depth first.
			IEnumerable<IServerSideMicroflow> linkedMicroflows =
				usagesProvider.GetUsedIdentifiersOfType<IIdentifier<IServerSideMicroflow>>(flow).Select(id => IdentifierUtil.Resolve<IServerSideMicroflow>(id, flow));
			foreach (var microflow in linkedMicroflows)
				AddReachable(microflow, reachableFlowsIDs);
		}
	}

	public class ParameterPlaceholdersTemplateLanguage : ITemplateLanguage
	{
		private readonly ITokenizer tokenizer;
		private readonly ITokenParser parser;

		public ParameterPlaceholdersTemplateLanguage()
		{
			tokenizer = new Tokenizer();
			parser = new ParameterPlaceholdersTemplateLanguageTokenParser();
		}

		public IEnumerable<Token> Parse(string text)
		{
			return tokenizer.Tokenize(text, parser);
		}
	}

	public class ParameterPlaceholdersTemplateLanguageTokenParser : ITokenParser
	{
		/// <summary>
		/// Matches "{n}" with n a positive integer without a leading zero, preceded by zero or more
		/// "{{" pairs and not by a further "{": "{1}" and "{{{1}" yield the placeholder "{1}",
		/// while "{{1}" and "{0}" yield none.
		/// </summary>
		private static readonly System.Text.RegularExpressions.Regex placeholderRegex =
			new System.Text.RegularExpressions.Regex(
				@"(?<!{)((?:{{)*)(?<placeholder>{[1-9]\d*})",
				System.Text.RegularExpressions.RegexOptions.Compiled);

		public IEnumerable<ParseResult> Parse(string text)
		{
			var matches = placeholderRegex.Matches(text);
			foreach (var match in matches)
			{
				var placeholderGroup = ((System.Text.RegularExpressions.Match)match).Groups["placeholder"];
				// The position is that of the placeholder group, so escaping braces before it stay
				// in the surrounding unrecognized text.
				yield return new ParseResult(placeholderGroup.Index, new Token(placeholderGroup.Value, TokenType.Placeholder));
			}
		}
	}

	public readonly struct ParseResult
	{
		public ParseResult(int position, Token token)
		{
			Position = position;
			Token = token;
		}

		public int Position { get; }

		public Token Token { get; }
	}

	[System.Diagnostics.DebuggerDisplay("{Text, Type}")]
	public readonly struct Token
	{
		public Token(string text, TokenType type)
		{
			Text = text;
			Type = type;
		}

		public string Text { get; }

		public TokenType Type { get; }

		public override string ToString()
		{
			return $"{Text}, {Type}";
		}
	}

	public class Tokenizer : ITokenizer
	{
		/// <summary>
		/// Null or empty text gives no tokens. Parsers run in the order given, and a later parser
		/// only sees text that earlier ones left unrecognized. Because Aggregate chains iterators,
		/// no parsing happens until the result is enumerated.
		/// </summary>
		public IEnumerable<Token> Tokenize(string text, params ITokenParser[] parsers)
		{
			if (string.IsNullOrEmpty(text))
			{
				return Enumerable.Empty<Token>();
			}

			var unrecognizedToken = new Token(text, TokenType.Unrecognized);
			var parsedTokens = new List<Token> { unrecognizedToken };
			return parsers.Aggregate(parsedTokens.AsEnumerable(), TokenizeUnrecognized);
		}

		private static IEnumerable<Token> TokenizeUnrecognized(IEnumerable<Token> processedTokens, ITokenParser tokenParser)
		{
			foreach (var originalToken in processedTokens)
			{
				if (originalToken.Type != TokenType.Unrecognized)
				{
					yield return originalToken;

					continue;
				}

				var tokenText = originalToken.Text;
				// Positions are offsets in this token's own text, and sorting them keeps
				// currentIndex moving forward. For "Hi {1}!" the result at 3 yields "Hi " and then
				// "{1}"; currentIndex becomes 6, and "!" follows as the trailing unrecognized
				// token.
				var parseResults = tokenParser.Parse(tokenText).OrderBy(x => x.Position).ToList();
				var currentIndex = 0;

				foreach (var parseResult in parseResults)
				{
					var recognizedToken = parseResult.Token;

					if (currentIndex == parseResult.Position)
					{
						yield return recognizedToken;
					}
					else
					{
						yield return new Token(tokenText.Substring(currentIndex, parseResult.Position - currentIndex), TokenType.Unrecognized);
						yield return recognizedToken;
					}

					currentIndex = parseResult.Position + recognizedToken.Text.Length;
				}

				if (originalToken.Text.Length != currentIndex)
				{
					yield return new Token(tokenText.Substring(currentIndex), TokenType.Unrecognized);
				}
			}
		}
	}

	[ModelClass("Microflows", "StringTemplate", SdkName = "Microflows$StringTemplate")]
	public sealed class StringTemplate : Template
	{
		public bool IsEmpty => string.IsNullOrEmpty(Text);

		public const string DEFAULT_TEXT = "";

		public StringTemplate(ITemplateContainer container)
			: base(container)
		{
			_text = new UndoAware<string>(this, DEFAULT_TEXT, false);
		}

		private readonly UndoAware<string> _text;


		/// <summary>
		/// Bound to the stored "Text" model property; unlike Text, its setter writes the value
		/// without going through UndoManager.PropDo.
		/// </summary>
		[ModelProperty("Text", RetentionType.Copy, SdkName = "text")]
		private string DbText
		{
			get => _text.Value;
			set => _text.Value = value;
		}

		public override string Text
		{
			get => _text.Value;
			set => UndoManager.PropDo(this, "text", delegate { _text.Value = value; });
		}

		public override void Check(IProblems problems)
		{
			base.Check(problems);

			// Runs after the base class has checked each parameter; CheckPlaceHolders compares the
			// placeholders in Text with the number of parameters.
			var descriptionOption = Texts.TextTemplateUtil.CheckPlaceHolders(Text, Parameters.Count, DEFAULT_TEXT);
			problems.AddErrorIfHasValue(descriptionOption).At(this);
		}

		protected override void ClearText()
		{
			Text = DEFAULT_TEXT;
		}
	}
}
