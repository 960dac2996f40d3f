using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Governance.Java.Jar;

public class JarManifestParser
{
    /// <summary>
    /// A header is a line starting with letters or hyphens and a colon; the space after the colon
    /// is optional and not part of the value.
    /// </summary>
    private static readonly Regex manifestHeaderRegex = new("^([a-z-]+): ?", RegexOptions.IgnoreCase);

    public Result<Manifest> Parse(string manifestData)
    {
        var sections = GetManifestSections(manifestData)
            .ToList();
        // Trimming removes the trailing newline and any surrounding spaces.
        sections.ForEach(section => section.Value = section.Value.Trim());

        if (sections.Count == 0)
        {
            // Input with no header line is treated as a parse failure, not as an empty manifest.
            return Result.Failure<Manifest>("Could not parse the manifest file");
        }

        return new Manifest(sections);
    }

    private static IEnumerable<ManifestSection> GetManifestSections(string manifestData)
    {
        ManifestSection? currentSection = null;
        // CRLF line endings are turned into LF first, so that "\r" never ends up in values.
        foreach (var manifestLine in manifestData.Replace("\r", "").Split('\n'))
        {
            var match = manifestHeaderRegex.Match(manifestLine);
            if (match.Success)
            {
                if (currentSection != null)
                {
                    yield return currentSection;
                }

                currentSection = new ManifestSection(name: match.Groups[1].Value)
                {
                    Value = manifestLine[match.Value.Length..]
                };
            }
            else if (currentSection != null && manifestLine.StartsWith(" "))
            {
                // A continuation line is joined to the current value without its leading space.
                currentSection.Value += manifestLine[1..];
            }
            else if (currentSection != null)
            {
                // Any other non-header line is added to the current value as a new line; lines
                // before the first header are dropped.
                currentSection.Value = currentSection.Value + "\n" + manifestLine;
            }
        }

        if (currentSection != null)
        {
            yield return currentSection;
        }
    }
}
