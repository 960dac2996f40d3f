/*
 * Route segment for text that could not be parsed as a parameter: it keeps the raw text and which
 * braces were present, then shows that text through a static URL segment.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Url
{
	public class ErrorParameterRouteSegment : IRouteSegment
	{
		public string Source { get; }
		public bool HasClosingBracket { get; }
		public bool HasOpeningBracket { get; }
		public UrlSegment UrlSegment { get; }

		public ErrorParameterRouteSegment(Common.IDocumentObject document, string source, bool hasOpeningBracket, bool hasClosingBracket)
		{
			Source = source;
			HasClosingBracket = hasClosingBracket;
			HasOpeningBracket = hasOpeningBracket;
			// ToString reads Source and both bracket flags, so they must be assigned before this
			// line.
			UrlSegment = new StaticUrlSegment(document) { Segment = ToString() };
		}

		public string GenerateExample()
		{
			return "???";
		}

		public override string ToString()
		{
			return (HasOpeningBracket ? "{" : "") + Source + (HasClosingBracket ? "}" : "");
		}

		public IEnumerable<Common.Identifier> CollectIdentifiers()
		{
			return new List<Common.Identifier>();
		}
	}
}
