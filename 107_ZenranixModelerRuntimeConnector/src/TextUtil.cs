using System;
using System.Text.RegularExpressions;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.RuntimeConnector;

public static class TextUtil
{
	/// <summary>
	/// Make sure to remove CRs and replace LFs in the input so that it only
	/// contains the environment's newline
	/// </summary>
	public static string FixNewLines(string text)
	{
		// Null and empty both become an empty string, so callers never get null back.
		if (string.IsNullOrEmpty(text))
		{
			return "";
		}
		// CRs are dropped before LFs are replaced, so "a\r\nb" gives one newline, not two.
		return text.Replace("\r", "").Replace("\n", Environment.NewLine);
	}

	public static string RemoveWhiteSpace(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return "";
		}
		// Every run of whitespace, newlines included, becomes one space; "a \n\t b" gives "a b".
		return Regex.Replace(text, @"\s+", " ");
	}

	/// <summary>
	/// Return an single-line version of the given string. If the original consists of multiple lines, then a " (...)" is
	/// appended to the first line.
	/// </summary>
	public static string FirstLineEllipsis(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return "";
		}

		// The text is trimmed before splitting, so leading or trailing blank lines don't count as
		// extra lines.
		var lines = StringUtil.ToLines(text.Trim(), false);
		if (lines.Length > 1)
		{
			return lines[0] + " (...)";
		}
		// Single-line input is returned untrimmed.
		return text;
	}
}
