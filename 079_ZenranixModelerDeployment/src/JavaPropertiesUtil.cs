/*
 * Writes key/value pairs as Java .properties lines, turning each key and value into an escaped
 * form that uses only ASCII characters. WritePropertiesFile overwrites the target file and writes
 * one key=value line per dictionary entry, in enumeration order. Both sides of each line go
 * through Escape.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Zenranix.Common;

namespace Zenranix.Modeler.Deployment
{
	/// <summary>
	/// Utility class to mimic Java's behavior for writing out <c>.properties</c> files.
	/// The Java Properties class uses an extended version of <see cref="Encoding.GetEncoding(string)">ISO-8859-1</see>
	/// to encode and decode characters outside the normal ISO-8859-1 range using Unicode escape sequences.
	/// This is done to mimic how JavaC handles such characters.
	/// </summary>
	public static class JavaPropertiesUtil
	{
		private static readonly Encoding ISO_8859_1 = Encoding.GetEncoding("ISO-8859-1");

		[PublicAPI]
		public static void WritePropertiesFile(string filePath, Dictionary<string, string> properties)
		{
			// Every character above 127 has already been escaped, so this ISO-8859-1 writer only
			// ever receives ASCII.
			using (var file = new StreamWriter(filePath, false, ISO_8859_1))
			{
				foreach (var kvp in properties)
				{
					file.WriteLine("{0}={1}", EscapeKey(kvp.Key), EscapeValue(kvp.Value));
				}
			}
		}

		[PublicAPI]
		public static string EscapeKey(string key)
		{
			// Keys only allow leading spaces, not between/after other characters.
			return Escape(key, false);
		}

		[PublicAPI]
		public static string EscapeValue(string value)
		{
			return Escape(value, true);
		}

		/// <summary>
		/// For values, isLeading turns false at the first non-space character, so only leading
		/// spaces get a backslash: "  a b" becomes "\ \ a b". For keys it never turns false, so
		/// every space is escaped: "a b" becomes "a\ b".
		/// </summary>
		private static string Escape(string text, bool escapeOnlyLeadingSpaces)
		{
			StringBuilder builder = new StringBuilder();

			bool isLeading = true;

			foreach (char c in text)
			{
				if (c == ' ')
				{
					builder.Append(isLeading ? "\\ " : " ");
					continue;
				}

				isLeading = !escapeOnlyLeadingSpaces;

				switch (c)
				{
					case '\\': builder.Append(@"\\"); continue;
					case '\t': builder.Append(@"\t"); continue;
					case '\f': builder.Append(@"\f"); continue;
					case '\n': builder.Append(@"\n"); continue;
					case '\r': builder.Append(@"\r"); continue;
					case '#': builder.Append(@"\#"); continue;
					case '!': builder.Append(@"\!"); continue;
					case '=': builder.Append(@"\="); continue;
					case ':': builder.Append(@"\:"); continue;
					default:
						builder.Append(c > 127 || c < ' ' ? @"\u" + string.Format("{0:x4}", unchecked((int) c)) : c.ToString());
						continue;
				}
			}

			return builder.ToString();
		}
	}
}
