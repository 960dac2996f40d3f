// Stub of Karambolo.PO (not served): reads gettext PO catalogues (msgctxt, msgid, msgid_plural,
// msgstr, msgstr[n], continued strings, C escapes, comments) into a POCatalog. Plural forms: with
// nplurals=1 every count takes form 0, otherwise count 1 takes form 0 and any other count form 1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Karambolo.PO
{
    public class POStringDecodingOptions
    {
        /// <summary>Keys keep "\n" line breaks instead of the platform's.</summary>
        public bool KeepKeyStringsPlatformIndependent { get; set; }

        /// <summary>Translations keep "\n" line breaks instead of the platform's.</summary>
        public bool KeepTranslationStringsPlatformIndependent { get; set; }
    }

    public class POParserSettings
    {
        public bool SkipComments { get; set; }

        public POStringDecodingOptions StringDecodingOptions { get; set; } = new POStringDecodingOptions();
    }

    public class PODiagnostic
    {
        public PODiagnostic(int line, string message)
        {
            Line = line;
            Message = message;
        }

        public int Line { get; }

        public string Message { get; }

        public override string ToString() => $"Line {Line}: {Message}";
    }

    public class POParseResult
    {
        internal POParseResult(POCatalog catalog, IList<PODiagnostic> diagnostics)
        {
            Catalog = catalog;
            Diagnostics = diagnostics;
        }

        public bool Success => Diagnostics.Count == 0;

        public POCatalog Catalog { get; }

        public IList<PODiagnostic> Diagnostics { get; }
    }

    public class POParser
    {
        private readonly POParserSettings settings;

        public POParser(POParserSettings settings = null)
        {
            this.settings = settings ?? new POParserSettings();
        }

        public POParseResult Parse(Stream stream)
        {
            using (var reader = new StreamReader(stream, Encoding.UTF8, true, 4096, true))
            {
                return Parse(reader);
            }
        }

        public POParseResult Parse(TextReader reader)
        {
            var catalog = new POCatalog();
            var diagnostics = new List<PODiagnostic>();
            var entry = new Dictionary<string, StringBuilder>();
            string field = null;
            var lineNumber = 0;

            void Flush()
            {
                if (entry.TryGetValue("msgid", out var id))
                {
                    var key = new POKey(Decode(id.ToString(), true), entry.TryGetValue("msgid_plural", out var plural) ? Decode(plural.ToString(), true) : null,
                        entry.TryGetValue("msgctxt", out var context) ? Decode(context.ToString(), true) : null);
                    var translations = new List<string>();
                    if (entry.TryGetValue("msgstr", out var single)) translations.Add(Decode(single.ToString(), false));
                    for (var i = 0; entry.TryGetValue($"msgstr[{i}]", out var form); i++) translations.Add(Decode(form.ToString(), false));
                    if (key.Id.Length == 0) catalog.ReadHeader(translations.Count > 0 ? translations[0] : "");
                    else catalog.Add(key, translations);
                }
                entry.Clear();
                field = null;
            }

            string line;
            while ((line = reader.ReadLine()) != null)
            {
                lineNumber++;
                var text = line.Trim();
                // Comments are always dropped in this stub, whatever SkipComments says, while
                // Karambolo.PO keeps them on the entries unless that setting is on.
                if (text.Length == 0 || text.StartsWith("#"))
                {
                    if (text.Length == 0 && entry.Count > 0 && entry.ContainsKey("msgstr") | entry.ContainsKey("msgstr[0]")) Flush();
                    continue;
                }
                if (text.StartsWith("\""))
                {
                    if (field == null) diagnostics.Add(new PODiagnostic(lineNumber, "A string continues no keyword."));
                    else entry[field].Append(Unquote(text, lineNumber, diagnostics));
                    continue;
                }
                var space = text.IndexOf(' ');
                if (space < 0)
                {
                    diagnostics.Add(new PODiagnostic(lineNumber, $"Unexpected text '{text}'."));
                    continue;
                }
                var keyword = text.Substring(0, space);
                if ((keyword == "msgid" || keyword == "msgctxt") && (entry.ContainsKey("msgstr") || entry.ContainsKey("msgstr[0]"))) Flush();
                if (keyword != "msgid" && keyword != "msgctxt" && keyword != "msgid_plural" && !keyword.StartsWith("msgstr"))
                {
                    diagnostics.Add(new PODiagnostic(lineNumber, $"Unknown keyword '{keyword}'."));
                    continue;
                }
                field = keyword;
                entry[field] = new StringBuilder(Unquote(text.Substring(space + 1).Trim(), lineNumber, diagnostics));
            }
            Flush();
            return new POParseResult(catalog, diagnostics);
        }

        private string Decode(string value, bool isKey)
        {
            var keepIndependent = isKey ? settings.StringDecodingOptions.KeepKeyStringsPlatformIndependent : settings.StringDecodingOptions.KeepTranslationStringsPlatformIndependent;
            return keepIndependent ? value : value.Replace("\n", Environment.NewLine);
        }

        private static string Unquote(string text, int lineNumber, IList<PODiagnostic> diagnostics)
        {
            if (text.Length < 2 || text[0] != '"' || text[text.Length - 1] != '"')
            {
                diagnostics.Add(new PODiagnostic(lineNumber, "A string must be in double quotes."));
                return "";
            }
            var result = new StringBuilder();
            for (var i = 1; i < text.Length - 1; i++)
            {
                var c = text[i];
                if (c != '\\' || i + 1 >= text.Length - 1)
                {
                    result.Append(c);
                    continue;
                }
                c = text[++i];
                switch (c)
                {
                    case 'n': result.Append('\n'); break;
                    case 't': result.Append('\t'); break;
                    case 'r': result.Append('\r'); break;
                    case '0': result.Append('\0'); break;
                    // Escapes other than these four lose only their backslash, so \a and \v come
                    // out as the letters "a" and "v". Karambolo.PO decodes such C escapes to their
                    // control characters.
                    default: result.Append(c); break;
                }
            }
            return result.ToString();
        }
    }
}
