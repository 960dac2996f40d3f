/*
 * Checks whether a string is an absolute HTTPS share link on one of three known hosts, using the
 * default port, with a non-empty path under models/ and no query.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Sharing.Import
{
	[Service]
	internal class ModelShareUrlRecognizer : IModelShareUrlRecognizer
	{
		private static readonly string[] validHostNames = new[] { "test.", "accp.", "" }.Select(env => $"{env}modelshare.example").ToArray();

		public bool IsValidUrl(string url)
		{
			if (!Uri.IsWellFormedUriString(url, UriKind.Absolute))
			{
				return false;
			}

			var uri = new Uri(url);
			return
				uri.Scheme == Uri.UriSchemeHttps &&
				validHostNames.Contains(uri.Host) &&
				uri.IsDefaultPort &&
				uri.Segments.Length >= 3 &&
				uri.Segments[1] == "models/" &&
				uri.Segments.Skip(2).Any(s => s != "/") &&
				string.IsNullOrEmpty(uri.Query);
		}
	}
}
