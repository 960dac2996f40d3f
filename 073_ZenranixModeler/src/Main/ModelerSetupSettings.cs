/*
 * Reads Setup.ini from the modeler directory line by line and returns the value of the first
 * "Language" entry whose code matches a supported culture tag, ignoring case. Entries with
 * unsupported codes are skipped and the search continues. A missing file, or a "Language" line
 * with no '=', throws, and the catch turns that into None.
 */
namespace Zenranix.Modeler.Main;

using System;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;

public static class ModelerSetupSettings
{
    public static Option<string?> GetSetupLanguageCode()
    {
        try
        {
            string[] lines = File.ReadAllLines(Path.Combine(Locations.ModelerDir, "Setup.ini"));

            foreach (string line in lines)
            {
                // Splits on every '='. For "Language=en-US" the key is "Language" and kvp[1] is
                // "en-US", with no trimming, and the key comparison is case-sensitive.
                string[] kvp = line.Split('=');

                if (kvp[0] == "Language")
                {
                    string languageCode = kvp[1];

                    if (Localizations.SupportedCultures.Any(culture => culture.IetfLanguageTag.Equals(languageCode, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        return Option.Some(kvp[1]);
                    }
                }
            }
        }
        catch
        {
            return Option.None;
        }

        return Option.None;
    }
}
