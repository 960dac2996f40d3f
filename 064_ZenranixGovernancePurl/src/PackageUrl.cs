/*
 * Holds the parts of a package URL and renders them as the canonical pkg: string. The constructor
 * wraps each optional argument in an Option, drops qualifiers with blank values and sorts the
 * remaining qualifiers by key, ignoring case. Validate checks Name and Type directly, then chains
 * the qualifier, subpath and URI checks. The URI check renders the instance through ToString and
 * lets System.Uri parse the result, so any change to rendering also changes what passes
 * validation. ToString splits namespace, name and subpath on '/', percent-encodes each segment and
 * assembles the string.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Governance.Purl
{
	public class PackageUrl
	{
		public string Type { get; }

		public string Name { get; }

		public Option<string> Version { get; }

		public Option<string> Namespace { get; }

		public Option<ImmutableSortedDictionary<string, string>> Qualifiers { get; }

		public Option<string> SubPath { get; }
		

		/// <summary>
		/// A key must start with a letter, '_', '.' or '-', and later characters may also be
		/// digits. Case is ignored, so "Arch" passes and "1arch" fails.
		/// </summary>
		private static readonly Regex keyFormatValidation = new("^[a-z_.-][a-z0-9_.-]*$", RegexOptions.IgnoreCase);

		private const char QUALIFIER_STRING_SEPARATOR = '?';

		private const char QUALIFIER_KEY_VALUE_PAIR_SEPARATOR = '&';

		private const char QUALIFIED_KEY_VALUE_SEPARATOR = '=';

		private const char PATH_SEPARATOR = '/';

		/// <summary>
		/// Any of these characters in Type makes Validate fail, for example "npm:x" or "a/b".
		/// </summary>
		private static readonly Regex separatorMatcher = new(@"[#?@:/=]", RegexOptions.IgnoreCase);

		public PackageUrl(
			string type,
			string name,
			string? version = null,
			string? packageNamespace = null,
			Dictionary<string, string>? qualifiers = null,
			string? subPath = null)
		{
			Type = type;
			Name = name;
			// Only null becomes None, so an empty string stays a present version and renders as a
			// bare "@".
			Version = version != null ? version : Option.None;
			Namespace = packageNamespace != null ? packageNamespace : Option.None;
			Qualifiers = GetSortedQualifierDictionary(qualifiers);
			SubPath = subPath != null ? subPath : Option.None;
		}

		/// <summary>
		/// Returns None for null input. Otherwise it leaves out entries whose value is empty or
		/// whitespace and orders keys with an ordinal, case-insensitive comparer, which fixes the
		/// order in which qualifiers render.
		/// </summary>
		private static Option<ImmutableSortedDictionary<string, string>> GetSortedQualifierDictionary(
			Dictionary<string, string>? qualifiers)
		{
			if (qualifiers == null)
			{
				return Option.None;
			}

			return qualifiers
				.Where(kvp => !string.IsNullOrEmpty(kvp.Value.Trim()))
				.ToImmutableSortedDictionary(kvp => kvp.Key, kvp => kvp.Value, StringComparer.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Strips at most one leading and one trailing '/', splits on '/', applies the optional
		/// filter, and returns None when nothing is left. For example, "/a//b/" gives ["a","","b"],
		/// or ["a","b"] with a filter that rejects empty segments, and "" without a filter gives
		/// [""].
		/// </summary>
		private static Option<string[]> GetPathArray(string? subPath, Func<string, bool>? filter = null)
		{
			if (subPath == null)
			{
				return Option.None;
			}

			var subPathWithoutLeadingSlash = subPath.StartsWith(PATH_SEPARATOR.ToString())
				? subPath[1..]
				: subPath;

			var subPathWithoutTrailingSlash = subPathWithoutLeadingSlash.EndsWith(PATH_SEPARATOR.ToString())
				? subPathWithoutLeadingSlash[..^1]
				: subPathWithoutLeadingSlash;

			var pathArray = subPathWithoutTrailingSlash
				.Split(PATH_SEPARATOR)
				.Where(e => filter == null || filter(e))
				.ToArray();

			if (pathArray.Length == 0)
			{
				return Option.None;
			}

			return pathArray;
		}

		public Result Validate()
		{
			if (string.IsNullOrEmpty(Name))
			{
				return Result.Failure("Name should not be null or empty");
			}

			if (string.IsNullOrEmpty(Type))
			{
				return Result.Failure("Type should not be null or empty");
			}

			if (separatorMatcher.IsMatch(Type))
			{
				return Result.Failure("Type must not contain separators");
			}

			return ValidateQualifiers()
				.And(ValidateSubPath)
				.And(ValidateIsValidUri);
		}

		private Result ValidateIsValidUri()
		{
			try
			{
				// ReSharper disable once ObjectCreationAsStatement
				new Uri(ToString());
				return Result.Success();
			}
			catch (UriFormatException e)
			{
				return Result.Failure(e);
			}
		}

		private Result ValidateQualifiers()
		{
			if (!Qualifiers.HasValue)
			{
				return Result.Success();
			}

			var qualifiers = Qualifiers.Value;

			var duplicateQualifierKeys = qualifiers.Keys
				.Select(key => key.ToLower())
				.GroupBy(key => key, _ => 1)
				.Where(group => group.Count() > 1)
				.Select(group => group.Key)
				.ToArray();

			if (duplicateQualifierKeys.Any())
			{
				return Result.Failure("Duplicate keys in qualifiers: {0}", duplicateQualifierKeys.Separated(","));
			}

			foreach (var (key, value) in qualifiers.Select(qualifier => (qualifier.Key, qualifier.Value)))
			{
				if (key.ToLower().Contains(QUALIFIER_STRING_SEPARATOR) || value.Contains(QUALIFIER_STRING_SEPARATOR))
				{
					return Result.Failure("Qualifiers may not contain {0}", QUALIFIER_STRING_SEPARATOR);
				}

				if (value.Trim() == "")
				{
					return Result.Failure("Qualifiers must have value, missing for {0}", key);
				}

				if (!keyFormatValidation.IsMatch(key))
				{
					return Result.Failure("Key '{0}' does not match expected format", key);
				}
			}

			return Result.Success();
		}

		private Result ValidateSubPath()
		{
			if (!SubPath.HasValue)
			{
				return Result.Success();
			}

			var pathArray = GetPathArray(SubPath.Value);
			// Because GetPathArray strips one slash at each end, "/lib/" passes, but "lib//src"
			// yields an empty middle segment and fails.
			if (pathArray is { HasValue: true, Value: var value } && value.Any(e => string.IsNullOrEmpty(e.Trim())))
			{
				return Result.Failure("SubPath is not expected to have empty segments");
			}

			return Result.Success();
		}

		public override string ToString()
		{
			var escapedPath = GetEscapedPathString(GetPathArray(Name).Value);

			Option<string[]> namespacePath = Namespace.HasValue
				? GetPathArray(Namespace.Value, e => !string.IsNullOrEmpty(e))
				: Option.None;

			var escapedNamespace = namespacePath.HasValue
				? GetEscapedPathString(namespacePath.Value) + "/"
				: "";

			var encodedVersion = Version.HasValue
					? "@" + Encode(Version.Value)
					: "";

			var encodedQualifiers = Qualifiers.HasValue
				? GetQualifierString(Qualifiers.Value)
				: "";

			// Dot segments are dropped here, but empty segments are kept.
			Option<string[]> subPathArray = SubPath.HasValue
				? GetPathArray(SubPath.Value, element => element != "." && element != "..")
				: Option.None;

			var encodedSubPath = subPathArray.HasValue
				? "#" + GetEscapedPathString(subPathArray.Value)
				: "";

			return $"pkg:{Type.ToLower()}/{escapedNamespace}{escapedPath}{encodedVersion}{encodedQualifiers}{encodedSubPath}";
		}

		private static string GetQualifierString(ImmutableSortedDictionary<string, string> qualifiers)
		{
			// The delimiter stays null until the first pair is written, so the first pair gets '?'
			// and every later pair gets '&'. Skipped blank values do not advance it.
			char? delimiter = null;
			var stringBuilder = new StringBuilder();

			foreach (var (key, value) in qualifiers.Select(qualifier => (qualifier.Key, qualifier.Value)))
			{
				if (string.IsNullOrEmpty(value.Trim()))
				{
					continue;
				}

				stringBuilder.Append(delimiter ?? QUALIFIER_STRING_SEPARATOR);
				delimiter ??= QUALIFIER_KEY_VALUE_PAIR_SEPARATOR;

				stringBuilder.Append(key.ToLower());
				stringBuilder.Append(QUALIFIED_KEY_VALUE_SEPARATOR);
				stringBuilder.Append(Encode(value));
			}

			return stringBuilder.ToString();
		}

		private static string GetEscapedPathString(IEnumerable<string> path)
		{
			return string.Join(PATH_SEPARATOR.ToString(), path.Select(Encode));
		}

		/// <summary>
		/// Percent-encodes everything outside the unreserved set, then puts ':' and '/' back as
		/// literal characters, so "a:b c" becomes "a:b%20c".
		/// </summary>
		private static string Encode(string value)
		{
			return Uri.EscapeDataString(value)
				.Replace("%3A", ":")
				.Replace("%2F", "/");
		}
	}
}
