/*
 * Turns command-line arguments into CommandLineParameters. The input is either a file option, or a
 * url of the form zenranix:app-store:<id> or zenranix:team-server:<id> with a required
 * modeler-version query value. Every rejection surfaces as a VersionSelectorException. URL
 * problems carry the FormatException message together with the URL.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NDesk.Options;
using Zenranix.Modeler.Utility;

namespace Zenranix.VersionSelector
{
	[Service]
	class CommandLineParser : ICommandLineParser
	{
		const string ZENRANIX_URL_PART = "zenranix";
		const string TEAM_SERVER_URL_PART = "team-server";
		const string APP_STORE_URL_PART = "app-store";
		const string VERSION_PARAMETER_URL_PART = "modeler-version";

		public CommandLineParameters ParseCommandLineArguments(IEnumerable<string> args)
		{
			var parameters = new CommandLineParameters();
			var remainingArguments = GetOptionSet(v => parameters.FilePath = v, v => parameters.Url = v).Parse(args);

			// Any argument not consumed by the two options is an error, and so is giving both
			// options.
			if (remainingArguments.Count > 0 || (!string.IsNullOrEmpty(parameters.FilePath) && !string.IsNullOrEmpty(parameters.Url)))
			{
				throw new VersionSelectorException("Wrong command line parameter specified.");
			}

			if (string.IsNullOrEmpty(parameters.Url))
			{
				return parameters;
			}

			try
			{
				ParseUrl(parameters);
			}
			catch (FormatException e)
			{
				throw new VersionSelectorException("The URL was not well-formed: " + e.Message + Environment.NewLine + "URL: " + parameters.Url + ".", e);
			}

			return parameters;
		}

		/// <summary>
		/// The trailing '=' makes each option require a value. CommandLineHandler also calls this
		/// method to print usage.
		/// </summary>
		public OptionSet GetOptionSet(Action<string> setFilePath, Action<string> setUrl)
		{
			var optionSet = new OptionSet();
			optionSet.Add("file=", "Path to the Zenranix project file to be opened.", setFilePath);
			optionSet.Add("url=", "URL to the Zenranix project to be opened.", setUrl);
			return optionSet;
		}

		public void ParseUrl(CommandLineParameters parameters)
		{
			try
			{
				// Used only as a validity check; the parsed Uri is discarded.
				new Uri(parameters.Url);
			}
			catch (Exception)
			{
				throw new FormatException("Not a valid URL");
			}

			// Group 2 is the scheme, group 5 the path and group 7 the query. For
			// "zenranix:app-store:42?modeler-version=5.3.0" these are "zenranix", "app-store:42"
			// and "modeler-version=5.3.0".
			System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(parameters.Url, "^(([^:/?#]+):)?(//([^/?#]*))?([^?#]*)(\\?([^#]*))?(#(.*))?");
			// The scheme must be exactly the lowercase text zenranix.
			if (match.Groups[2].Value != ZENRANIX_URL_PART)
			{
				throw new FormatException($"The URL should start with '{ZENRANIX_URL_PART}:'");
			}

			// For app-store:42 this gives app-store and 42. Inputs such as app-store:42:x or
			// app-store: fail the next check.
			string[] mainParts = match.Groups[5].Value.Split(new[] { ':' });

			if (mainParts.Length != 2 || mainParts.Any(string.IsNullOrEmpty))
			{
				throw new FormatException($"The only valid schemes are: '{ZENRANIX_URL_PART}:{APP_STORE_URL_PART}:<app-id>' and '{ZENRANIX_URL_PART}:{TEAM_SERVER_URL_PART}:<project-id>'");
			}

			var parameterParts = match.Groups[7].Value
				.Split(new[] { '&' })
				.Where(p => !string.IsNullOrEmpty(p) && p.IndexOf('=', 1) != -1) // at least key=value
				.Select(p => p.Split(new[] { '=' }))
				.ToDictionary(kv => kv[0], kv => kv[1]);

			if (!parameterParts.ContainsKey(VERSION_PARAMETER_URL_PART))
			{
				throw new FormatException($"The version parameter is required, e.g. '?{VERSION_PARAMETER_URL_PART}=5.3.0'");
			}

			parameters.Version = parameterParts[VERSION_PARAMETER_URL_PART];

			// The kind is checked after the version, so a URL with an unknown kind and no version
			// reports the missing version.
			if (mainParts[0] == APP_STORE_URL_PART)
			{
				parameters.AppId = mainParts[1];
			}
			else if (mainParts[0] == TEAM_SERVER_URL_PART)
			{
				parameters.ProjectId = mainParts[1];
			}
			else
			{
				throw new FormatException($"The only valid schemes are: '{ZENRANIX_URL_PART}:{APP_STORE_URL_PART}:<app-id>' and '{ZENRANIX_URL_PART}:{TEAM_SERVER_URL_PART}:<project-id>'");
			}
		}
	}
}
