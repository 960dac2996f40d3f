/*
 * Turns a URL into a flat stream of tokens on one line. The container parses the URL into route
 * segments, and each segment maps to bracket, text, parameter, separator and identifier tokens.
 * The tokens are then laid end to end with running zero-based columns. All of this happens in the
 * constructor, which fills Tokens.
 */
using System.Collections.Generic;
using System.Linq;
using Antlr4.Runtime;
using Zenranix.Modeler.Url;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Core.View.UrlForm
{
	public partial class UrlLexer : ITextTokenStream
	{
		public UrlLexer(string url, ParsedUrlContainer parsedUrlContainer)
		{
			// Each parsed segment yields its tokens in order; a segment of a type that no case
			// below matches yields none and adds no width.
			var result = parsedUrlContainer.ParseUrlInContext(url);

			var tokens = new List<ITextToken>();
			// Running column of the next token; each token starts where the previous one
			// ends.
			var currentSymbol = 0;

			foreach (var item in result)
			{
				var inner = new List<ITextToken>();
				switch (item)
				{
					case StaticRouteSegment ss:
						inner.Add(new UrlToken(UrlTokens.TEXT, ss.Segment, currentSymbol));
						break;
					case IParameterAttributeRouteSegment attr:
						inner.Add(new UrlToken(UrlTokens.BRACKET, "{", currentSymbol));
						inner.Add(new UrlToken(UrlTokens.PARAMETER, attr.UrlParameter.Name, currentSymbol));
						// Id segments show the "/attribute" part only when their id section was
						// written explicitly, while every other attribute segment always shows it.
						if (attr is not IdParameterAttributeRouteSegment idr || idr.HasExplicitIdSection)
						{
							// Separate symbol.
							inner.Add(new UrlToken(UrlTokens.SEPARATOR, "/", currentSymbol));
							inner.Add(new UrlToken(UrlTokens.IDENTIFIER, attr.AttributeName(), currentSymbol));
						}
						inner.Add(new UrlToken(UrlTokens.BRACKET, "}", currentSymbol));
						break;
					case ErrorParameterRouteSegment ed:
						if (ed.HasOpeningBracket)
						{
							inner.Add(new UrlToken(UrlTokens.BRACKET, "{", currentSymbol));
						}

						// Error text is split at its first '/': "p/a/b" gives PARAMETER "p",
						// SEPARATOR "/" and IDENTIFIER "a/b", and "p/" gives no identifier.
						if (ed.Source.Contains('/'))
						{
							var split = ed.Source.Split('/');
							inner.Add(new UrlToken(UrlTokens.PARAMETER, split.First(), currentSymbol));
							inner.Add(new UrlToken(UrlTokens.SEPARATOR, "/", currentSymbol));
							var remain = string.Join('/', split.Skip(1));
							if (!string.IsNullOrEmpty(remain))
							{
								inner.Add(new UrlToken(UrlTokens.IDENTIFIER, remain, currentSymbol));
							}
						}
						else if (!string.IsNullOrEmpty(ed.Source))
						{
							inner.Add(new UrlToken(UrlTokens.PARAMETER, ed.Source, currentSymbol));
						}

						if (ed.HasClosingBracket)
						{
							inner.Add(new UrlToken(UrlTokens.BRACKET, "}", currentSymbol));
						}
						break;
					case PrimitiveParameterRouteSegment pr:
						inner.Add(new UrlToken(UrlTokens.BRACKET, "{", currentSymbol));
						inner.Add(new UrlToken(UrlTokens.PARAMETER, pr.UrlParameter.Name, currentSymbol));
						inner.Add(new UrlToken(UrlTokens.BRACKET, "}", currentSymbol));
						break;
				}
				// Text is written out exactly as received.
				foreach (var t in inner.Cast<UrlToken>())
				{
					// Inner tokens all carry the segment's start column, so here each token gets
					// its own. A static "api/" followed by parameter id puts "api/" at 0, "{" at
					// 4, "id" at 5 and "}" at 7.
					tokens.Add(new UrlToken(t.Type, t.Text, currentSymbol));
					currentSymbol += t.Text.Length;
				}
			}

			Tokens = tokens;
		}

		private partial class UrlToken : ITextToken
		{
			public int Line => 1;

			public UrlToken(int type, string text, int column)
			{
				Type = type;
				Text = text;
				Column = column;
			}
		}
	}
}
