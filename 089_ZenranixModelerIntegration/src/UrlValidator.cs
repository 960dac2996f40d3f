/*
 * Checks whether a URL begins with an http or https scheme, ignoring case.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;

namespace Zenranix.Modeler.Integration
{
	public class UrlValidator
	{
		internal static bool DoesUrlStartWithHttp(String url)
		{
			return url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) ||
					url.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
		}
	}
}
