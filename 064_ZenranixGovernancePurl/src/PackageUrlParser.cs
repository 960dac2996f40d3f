/*
 * Turns a pkg: string into a PackageUrl and reports malformed input as a failed Result instead of
 * throwing. Parse first removes the slashes after the first colon and lets System.Uri split the
 * text into scheme, path, query and fragment. GetPathComponents then cuts the path into type,
 * namespace, name and version, GetQualifiers splits the query, and the fragment becomes the
 * subpath. Name, namespace, version, subpath and qualifier values are percent-decoded before they
 * reach the PackageUrl constructor. A UriFormatException or ArgumentException from any step
 * becomes a failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Governance.Purl
{
	public class PackageUrlParser
	{
		private static readonly Regex matchRemainderAfterSlashes = new("^/*(.*)$");

		public Result<PackageUrl> Parse(string purl)
		{
			try
			{
				var parsedUri = new Uri(PreparePurlForUriParsing(purl));

				if (parsedUri.Authority.Trim() != "")
				{
					return Result.Failure<PackageUrl>(
						"Package url is not supposed to have an authority or host component - {0}",
						parsedUri.Authority);
				}

				var scheme = parsedUri.Scheme;
				if (scheme != "pkg")
				{
					return Result.Failure<PackageUrl>("Could not parse the scheme: {0}", scheme);
				}

				var pathComponentsResult = GetPathComponents(parsedUri.AbsolutePath);

				if (pathComponentsResult.Failed)
				{
					return Result.Failure<PackageUrl>(pathComponentsResult.ErrorMessage);
				}

				var pathComponents = pathComponentsResult.Value;

				var qualifiersDictionary = GetQualifiers(parsedUri);

				var subPath = parsedUri.Fragment.Trim() == ""
					? null
					: parsedUri.Fragment[1..];

				// The fragment keeps its leading '#', which was cut above. Blank, "." and ".."
				// segments are dropped before decoding, so "#/lib/./a%20b/" becomes "lib/a b".
				subPath = subPath == null
					? null
					: string.Join("/", subPath
						.Split('/')
						.Where(IsRelevantPathElement)
						.Select(Uri.UnescapeDataString));

				return new PackageUrl(
					pathComponents.Type,
					pathComponents.Name,
					pathComponents.Version,
					pathComponents.Namespace,
					qualifiersDictionary,
					subPath);
			}
			catch (UriFormatException e)
			{
				return Result.Failure<PackageUrl>(e);
			}
			catch (ArgumentException e)
			{
				return Result.Failure<PackageUrl>(e);
			}
		}

		private static bool IsRelevantPathElement(string element)
		{
			var trimmedElement = element.Trim();

			return trimmedElement != "." && trimmedElement != ".." && trimmedElement != "";
		}
		
		/// <summary>
		/// The query keeps its leading '?', which is cut off. Each pair splits on its first '=',
		/// and the rest is rejoined and decoded, so "a=b%3Dc=d" gives key "a" and value "b=c=d".
		/// Keys are not decoded.
		/// </summary>
		private static Dictionary<string, string>? GetQualifiers(Uri uri)
		{
			if (string.IsNullOrEmpty(uri.Query.Trim()))
			{
				return null;
			}

			// A key without '=' maps to "", which PackageUrl then drops; a repeated key makes
			// ToDictionary throw ArgumentException, which Parse reports as a failed result.
			var qualifiersMap = uri.Query[1..]
				.Split('&')
				.Select(qualifierKeyValuePair => qualifierKeyValuePair.Split('='))
				.ToDictionary(
					qualifierKeyValuePair => qualifierKeyValuePair[0],
					qualifierKeyValuePair => qualifierKeyValuePair.Length > 1
						? Uri.UnescapeDataString(string.Join("=", qualifierKeyValuePair.Skip(1)))
						: "");
			return qualifiersMap;
		}

		private static string PreparePurlForUriParsing(string purl)
		{
			var purlElements = purl.Split(':');

			if (purlElements.Length == 1)
			{
				return purl;
			}

			purlElements[1] = matchRemainderAfterSlashes.Match(purlElements[1]).Groups[1].Value;

			return string.Join(":", purlElements);
		}

		private static Result<PathComponents> GetPathComponents(string fromUriPath)
		{
			var versionParse = fromUriPath.Split('@');

			if (versionParse.Length > 2)
			{
				return Result.Failure<PathComponents>("Expected only a single version component to be present, but there were more.");
			}

			var version = versionParse.Length > 1 ? Uri.UnescapeDataString(versionParse[1].Trim()) : null;

			if (versionParse[0].Contains(':'))
			{
				return Result.Failure<PathComponents>("Expected a single type to be specified, but multiple were found.");
			}

			var pathParse = versionParse[0].Split('/');

			if (pathParse.Length <= 1)
			{
				return Result.Failure<PathComponents>("Expected a type and name to be present, only one or none of them was found.");
			}

			var type = pathParse[0];

			var name = Uri.UnescapeDataString(pathParse.Last());

			var ns =  pathParse.Length <= 2
					? null
					: string.Join("/", pathParse.Skip(1).Take(pathParse.Length - 2)
						.Where(IsRelevantNamespaceElement)
						.Select(Uri.UnescapeDataString));

			return new PathComponents
			{
				Type = type,
				Namespace = ns,
				Name = name,
				Version = version,
			};
		}

		private static bool IsRelevantNamespaceElement(string element)
		{
			return !string.IsNullOrEmpty(element.Trim());
		}

		private struct PathComponents
		{
			public string Type { get; init; }

			public string Name { get; init; }

			public string? Namespace { get; init; }

			public string? Version { get; init; }
		}
	}
}
