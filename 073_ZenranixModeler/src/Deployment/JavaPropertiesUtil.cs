using System.Collections.Generic;
using System.IO;
using System.Text;
using Zenranix.Common;

namespace Zenranix.Modeler.Deployment
{
    public static class JavaPropertiesUtil
    {
        private static readonly Encoding ISO_8859_1 = Encoding.GetEncoding("ISO-8859-1");

        [PublicAPI]
        public static void WritePropertiesFile(string filePath, Dictionary<string, string> properties)
        {
            // Overwrites any existing file. Entries follow the dictionary's enumeration order.
            using (var writer = new StreamWriter(filePath, false, ISO_8859_1))
            {
                foreach (var pair in properties)
                {
                    writer.WriteLine("{0}={1}", EscapeKey(pair.Key), EscapeValue(pair.Value));
                }
            }
        }

        /// <summary>
        /// Escapes the given string according to Java properties file rules, so it can be
        /// written to a properties file or console.
        /// </summary>
        [PublicAPI]
        public static string EscapeKey(string key)
        {
            return Escape(key, false);
        }

        /// <summary>
        /// Escapes the given string according to Java properties file rules, so it can be
        /// written to a properties file or console.
        /// </summary>
        [PublicAPI]
        public static string EscapeValue(string value)
        {
            return Escape(value, true);
        }

        /// <summary>
        /// Returns the given string with appropriate escape sequence characters replaced,
        /// according to the Java properties file specification. Based on reverse-engineering
        /// of an actual Java properties file.
        /// </summary>
        private static string Escape(string text, bool escapeOnlyLeadingSpaces)
        {
            var result = new StringBuilder();

            var isLeadingChar = true;

            foreach (var c in text)
            {
                if (c == ' ') {
                    result.Append(isLeadingChar ? @"\ " : " ");
                    continue;
                }

                // Once a non-space character appears, value mode stops escaping spaces, while key
                // mode keeps escaping them.
                isLeadingChar = !escapeOnlyLeadingSpaces;

                switch (c)
                {
                    case '\\':
                        result.Append(@"\\");
                        break;
                    case '\t':
                        result.Append(@"\t");
                        break;
                    case '\f':
                        result.Append(@"\f");
                        break;
                    case '\n':
                        result.Append(@"\n");
                        break;
                    case '\r':
                        result.Append(@"\r");
                        break;
                    case '#':
                        result.Append(@"\#");
                        break;
                    case '!':
                        result.Append(@"\!");
                        break;
                    case '=':
                        result.Append(@"\=");
                        break;
                    case ':':
                        result.Append(@"\:");
                        break;
                    default:
                        if ((c > 127) || (c < ' '))
                        {
                            var codePoint = string.Format(@"\u{0:x4}", (int)c);
                            result.Append(codePoint);
                        }
                        else
                        {
                            result.Append(c);
                        }
                        break;

                }

            }

            return result.ToString();
        }


    }
}
