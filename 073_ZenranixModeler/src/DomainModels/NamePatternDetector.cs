/*
 * Turns an association name into a format pattern by finding the parent and child entity names
 * inside it, ignoring case, and replacing them with {0} and {1}. GetPattern builds an anchored
 * regex from the two names, reads its named groups, and rewrites the parent and child parts. A
 * name that does not match gives an empty string.
 */
using System;
using System.Text.RegularExpressions;
using Zenranix.Modeler.Integration.DataContract.Schema;

namespace Zenranix.Modeler.DomainModels
{
	public static class NamePatternDetector
	{
		private const string PARENT_GROUP = "parentGroup";
		private const string CHILD_GROUP = "childGroup";
		private const string SUFFIX_GROUP = "suffixGroup";
		private const string IDENTIFIER = "[a-zA-Z0-9_]*";
		private const string NUMBER_SUFFIX = @"(?:_\d+)?";

		/// <summary>
		/// For example, "Order_OrderLine" with parent "Order" and child "OrderLine" gives
		/// "{0}_{1}". For "Order_OrderLine_2", the greedy child part takes "OrderLine_2" and the
		/// suffix group stays empty, but "_2" still reaches the output: "{0}_{1}_2".
		/// </summary>
		public static string GetPattern(string associationName, string parentName, string childName)
		{
			Match match = Regex.Match(associationName, GetNamePatternRegEx(parentName, childName));
			if (!match.Success)
			{
				return "";
			}
			var namePatternGroup1 = match.Groups[PARENT_GROUP].Value;
			var namePatternGroup2 = match.Groups[CHILD_GROUP].Value;
			var suffixGroup = match.Groups[SUFFIX_GROUP].Value;

			string newNamePatternGroup1 = ReplaceEntityName(namePatternGroup1, parentName, "{0}");
			string newNamePatternGroup2 = ReplaceEntityName(namePatternGroup2, childName, "{1}");
			return newNamePatternGroup1 + "_" + newNamePatternGroup2 + suffixGroup;
		}

		private static string GetNamePatternRegEx(string parentName, string childName)
		{
			// The inline (?i) applies only inside its non-capturing group, so only the entity name
			// ignores case. The identifier runs around it already accept both cases and
			// underscores.
			var parentGroup = $"(?<{PARENT_GROUP}>{IDENTIFIER}(?:(?i){parentName}){IDENTIFIER})";
			var childGroup = $"(?<{CHILD_GROUP}>{IDENTIFIER}(?:(?i){childName}){IDENTIFIER})";
			var suffixGroup = $@"(?<{SUFFIX_GROUP}>{NUMBER_SUFFIX})";

			// Anchoring at both ends means the whole name must be a parent part, an underscore, a
			// child part and an optional numeric suffix.
			return $"^{parentGroup}" + $"_{childGroup}" + $"{suffixGroup}$";
		}

		private static string ReplaceEntityName(string namePart, string entityName, string newText)
		{
			// Replaces every occurrence of the entity name in the part, ignoring case, not just
			// the first one.
			return Regex.Replace(namePart, "((?i)" + entityName + ")", newText);
		}
	}
}
