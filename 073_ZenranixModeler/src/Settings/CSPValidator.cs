/*
 * Checks a Content-Security-Policy header string and returns the first problem as a blocking
 * Validation, or null when nothing is wrong. ValidateCspHeader splits the header on semicolons and
 * tokenizes each directive with TokenRegex. ValidateDirective then checks the name against a fixed
 * list and passes each value to IsValidSourceExpression. That method tries keywords, nonces,
 * hashes, scheme sources and host sources in turn. Nothing is kept between calls, and checking
 * stops at the first failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings;

public static partial class CSPValidator
{
    /// <summary>
    /// Returns null for a valid header. An empty string, or one made only of semicolons and spaces,
    /// yields no directives and so also returns null. Only a null header is rejected.
    /// </summary>
    public static Validation ValidateCspHeader(string header)
    {
        if (header == null)
        {
            return Validation.BlockingError("Header cannot be empty");
        }

        var directives = header.Split(Separator, System.StringSplitOptions.RemoveEmptyEntries);

        foreach (var directive in directives)
        {
            var trimmedDirective = directive.Trim();
            if (string.IsNullOrEmpty(trimmedDirective)) continue;

            //Parse name and values
            MatchCollection matches = TokenRegex().Matches(trimmedDirective);
            var parts = new List<string>();

            foreach (Match match in matches)
            {
                parts.Add(match.Value);
            }

            // The trimmed directive is not empty, so the regex finds at least one token and
            // parts[0] exists. For "script-src 'self' https:" the name is script-src and the
            // values are 'self' and https:.
            var directiveName = parts[0];
            var directiveValues = new List<string>();

            for (var index = 1; index < parts.Count; index++)
            {
                directiveValues.Add(parts[index]);
            }

            // Validate directive name
            var nameValidation = ValidateDirective(directiveName, directiveValues);
            if (nameValidation != null) return nameValidation;
        }

        return null;
    }

    private static Validation ValidateDirective(string directiveName, List<string> directiveValues)
    {
        // Names are compared ignoring case, so Script-Src passes. The original spelling is still
        // passed on to the value checks.
        var validDirectives = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "default-src", "script-src", "style-src", "img-src", "connect-src",
            "font-src", "object-src", "media-src", "frame-src", "sandbox",
            "report-uri", "child-src", "form-action", "frame-ancestors", "plugin-types",
            "base-uri", "report-to", "worker-src", "manifest-src", "prefetch-src",
            "navigate-to", "require-sri-for", "block-all-mixed-content",
            "upgrade-insecure-requests", "trusted-types"
        };

        if (!validDirectives.Contains(directiveName))
        {
            return Validation.BlockingError($"Invalid directive name: {directiveName}");
        }

        // Yields an error for the first value that fails. FirstOrDefault gives null when every
        // value passes or there are none, as with upgrade-insecure-requests. Quotes are trimmed
        // only for the message.
        var invalidSource = directiveValues
            .Where(value => !IsValidSourceExpression(value, directiveName))
            .Select(value => Validation.BlockingError($"Invalid source expression '{value.Trim('\'')}' in directive '{directiveName}'"))
            .FirstOrDefault();

        return invalidSource;
    }

    private static bool IsValidSourceExpression(string source, string directiveName)
    {
        // Quoted and bare forms are treated alike, so 'self' and self both match the keyword.
        source = source.Trim().Trim('\'');

        // Per spec: Keywords
        var keywords = new HashSet<string>
        {
            "self", "unsafe-inline", "unsafe-eval", "none", "strict-dynamic", "report-sample",
        };

        var directKeywordMatch = keywords.Contains(source);
        if (directKeywordMatch)
        {
            return true;
        }

        // Per spec: nonce
        if (source.StartsWith("nonce-"))
        {
            // Skips the six characters of "nonce-". The rest must be a {{ NONCE }} style
            // placeholder or decodable base64.
            var noncePart = source[6..];
            if (IsValidTemplateVariable(noncePart, "NONCE")) return true;
            return IsBase64String(noncePart);
        }

        // Per spec: hash algorithm types
        if (source.StartsWith("sha256-") ||
            source.StartsWith("sha384-") ||
            source.StartsWith("sha512-"))
        {
            // Everything after the first dash is the digest, for example the part after "sha384-".
            var start = source.IndexOf('-') + 1;
            return IsBase64String(source[start..]);
        }

        // Per spec: scheme syntax. Below method does not fully support the spec as we don't support wildcards with scheme,
        // it only checks whether the syntax is correct.
        if (IsValidSchemeSource(source))
        {
            return true;
        }

        // Per spec: host-source
        if (IsValidHostSource(source, directiveName))
        {
            return true;
        }

        return false;
    }

    private static bool IsBase64String(string base64)
    {
        // Only malformed base64 fails to decode.
        try
        {
            System.Convert.FromBase64String(base64);
            return true;
        }
        catch (FormatException)
        {
            return false;
        }
    }

    private static bool IsValidSchemeSource(string source)
    {
        if (source.EndsWith(":"))
        {
            var scheme = source[..^1];
            return System.Uri.CheckSchemeName(scheme);
        }

        return false;
    }

    private static bool IsValidHostSource(string source, string directiveName)
    {
        if (source == null) return false;

        // Wildcard
        if (source == "*")
        {
            return true;
        }

        var uriStringToCheck = source;

        // Only directives whose Fetch Directive is fallback to Default-src (See https://www.w3.org/TR/CSP3/#directive-default-src) can accept these as valid sources
        var allowRelativePathDirectives = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "form-action", "report-uri", "report-to", "navigate-to", "manifest-src", "worker-src", "prefetch-src"
        };

        if (allowRelativePathDirectives.Contains(directiveName))
        {
            var isValidRelativePath = System.Uri.TryCreate(source, System.UriKind.Relative, out _);

            if (isValidRelativePath)
            {
                return true;
            }
        }

        // CSP 3 spec doesn't allow wildcard on both sides of dot separated host, replacing
        if (uriStringToCheck.Contains('*'))
        {
            uriStringToCheck = uriStringToCheck.Replace("*", "example");
        }

        if (System.Uri.TryCreate(uriStringToCheck, System.UriKind.Absolute, out _))
        {
            return true;
        }

        if (System.Uri.TryCreate("http://" + uriStringToCheck, System.UriKind.Absolute, out _))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Matches the whole value against {{ NAME }}, with optional spaces inside the braces. The name
    /// is escaped so it is matched literally.
    /// </summary>
    private static bool IsValidTemplateVariable(string value, string variableName)
    {
        var pattern = @"^\{\{\s*" + Regex.Escape(variableName) + @"\s*\}\}$";
        return Regex.IsMatch(value, pattern);
    }

    /// <summary>
    /// Captures either a single-quoted token, which may contain escaped quotes and spaces, or a run
    /// of non-space characters.
    /// </summary>
    private static readonly System.Text.RegularExpressions.Regex TokenRegexInstance = new System.Text.RegularExpressions.Regex(@"('(?:\\'|[^'])*'|\S+)");
    private static System.Text.RegularExpressions.Regex TokenRegex() => TokenRegexInstance;

    private static readonly char[] Separator = [';'];
}
