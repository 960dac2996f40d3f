/*
 * Rewrites page URLs ending in the literal {Id} placeholder into a parsed static route followed by
 * an ID parameter segment. The URL text is then regenerated from that parsed form. FixIDs runs on
 * every page, changed or not.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.Url;
using System.Text.RegularExpressions;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Conversions;

public class PageUrlConversion : OneTimeConversionBase
{
	public override string Name => "PageUrlConversion";

	public override void Convert(IProject project)
	{
		var pages = project.GetAllStorageObjects<Page>();
		foreach (var page in pages)
		{
			var url = page.Url;
			if (OLD_URL_REGEX.IsMatch(url))
			{
				ConvertLegacyUrl(page);
				page.Url = page.ParsedUrlContainer.ToString()!;
			}
			FixIDs(page);
		}
	}

	private static void ConvertLegacyUrl(Page page)
	{
		// Only a page with exactly one parameter is restructured, since that parameter becomes the
		// ID segment.
		if (page.Parameters.Count != 1)
			return;

		var idParameterSegment = new ParameterIdUrlSegment(page)
		{
			PageParameterId = new LocalIdentifier<PageParameter>(page, page.Parameters.Single().Name)
		};

		page.ParsedUrlContainer.ParsedUrl.Clear();
		// Example: /orders/{Id} becomes a static segment /orders/ followed by the ID parameter
		// segment.
		page.ParsedUrlContainer.ParsedUrl.Add(new StaticRouteSegment(page, new Regex(@"\{Id\}$").Replace(page.Url, "")));
		page.ParsedUrlContainer.ParsedUrl.Add(new IdParameterAttributeRouteSegment(page.Parameters.Single(), idParameterSegment, true));
	}

	/// <summary>
	/// Matches a URL of letters, digits and a few punctuation characters ending in {Id}, such as
	/// /orders/{Id}, but not /orders/{Id}/edit.
	/// </summary>
	private static readonly Regex OLD_URL_REGEX = new Regex(@"^([a-zA-Z0-9-_./]*)\{Id\}$", RegexOptions.Compiled);
}
