/*
 * Checks every design property of every loaded theme settings file and turns the valid ones into
 * definitions, collecting all errors rather than stopping at the first. ValidateDesignProperties
 * walks the files in the given order, and each defined-for key in them. It rejects properties
 * through Validate, builds them with CreateDefinition, and merges them by platform, defined-for
 * and name. A single error fails the whole result with every error line joined by newlines, and
 * the definitions built so far are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;

namespace Zenranix.Modeler.WebUI.Atlas.DesignProperties
{
    /// <summary>
    /// Turns the design properties read from the theme settings files into definitions. Each file
    /// maps what a property is defined for (a widget's SDK name or a pluggable widget's id) to its
    /// properties. Later files override earlier ones: a property with the platform, defined-for
    /// and name of an earlier one takes its place, and the modules defining it add up.
    /// </summary>
    internal static class ThemeSettingsValidator
    {
        public static Result<DesignPropertyDefinition[]> ValidateDesignProperties(IEnumerable<LoadedDesignProperty> loadedDesignProperties)
        {
            var errors = new List<string>();
            var definitions = new List<DesignPropertyDefinition>();

            foreach (var loaded in loadedDesignProperties)
            {
                // A file without DesignProperties, or a key with a null array, adds nothing
                // instead of failing.
                foreach (var entry in loaded.DesignProperties ?? new Dictionary<string, DesignPropertyJson[]>())
                {
                    // A new set is made for each key, so the same name under two keys, or in two
                    // files, is no duplicate. The ordinal comparer also accepts 'Size' beside
                    // 'size'.
                    var names = new HashSet<string>(StringComparer.Ordinal);
                    foreach (var json in entry.Value ?? Array.Empty<DesignPropertyJson>())
                    {
                        var error = Validate(json, names);
                        if (error != null)
                        {
                            // Same form as the errors of an unreadable file: a list item naming the file.
                            errors.Add($"- {error} (for {entry.Key} in {loaded.RelativePath})");
                            // The bad property is skipped but the loop goes on, so one run reports
                            // every problem.
                            continue;
                        }

                        var definition = CreateDefinition(json);
                        definition.Platform = loaded.SupportedPlatform;
                        definition.DefinedFor = entry.Key;
                        definition.ExcludedBy = loaded.ExcludedBy;

                        // Example: file A of module M1, then file B of module M2, both define
                        // 'Spacing' for 'Button' on one platform. B's definition takes A's slot at
                        // the same index, with DefinedIn [M1, M2].
                        var index = definitions.FindIndex(d => d.Platform == definition.Platform && d.DefinedFor == definition.DefinedFor && d.Name == definition.Name);
                        // ToList copies, so the replaced definition's own list is left as it was.
                        var definedIn = index < 0 ? new List<IModule>() : definitions[index].DefinedIn.ToList();
                        // A file with no module still replaces the earlier definition but adds
                        // nothing to DefinedIn.
                        if (loaded.Module != null) definedIn.Add(loaded.Module);
                        definition.DefinedIn = definedIn;

                        if (index < 0) definitions.Add(definition);
                        else definitions[index] = definition;
                    }
                }
            }

            return errors.Any()
                ? Result.Failure<DesignPropertyDefinition[]>(Localizations.NotI18n(string.Join(Environment.NewLine, errors)))
                : Result.Success(definitions.ToArray());
        }

        private static string Validate(DesignPropertyJson json, ISet<string> names)
        {
            // The name is checked first, so a nameless property never enters the set. The
            // duplicate check comes before the type check, so a repeated name is reported as such
            // even when its type is also bad.
            if (string.IsNullOrWhiteSpace(json.Name))
                return "A design property has no name";
            // The first of two equal names passes; only the second is reported.
            if (!names.Add(json.Name))
                return $"Design property '{json.Name}' is defined twice";
            if (!TryParseType(json.Type, out var type))
                return $"Design property '{json.Name}' has an unknown type '{json.Type}'";

            switch (type)
            {
                case DesignPropertyType.Toggle:
                    if (string.IsNullOrWhiteSpace(json.Class))
                        return $"Toggle design property '{json.Name}' has no class";
                    break;
                case DesignPropertyType.DropDown:
                case DesignPropertyType.ToggleButtonGroup:
                    if (json.Options == null || !json.Options.Any())
                        return $"Design property '{json.Name}' has no options";
                    if (json.Options.Any(option => string.IsNullOrWhiteSpace(option.Name)))
                        return $"Design property '{json.Name}' has an option without a name";
                    break;
                case DesignPropertyType.Spacing:
                    // Missing margin or padding lists count as empty, so a spacing property with
                    // no options at all passes.
                    if ((json.Margin ?? Array.Empty<DesignPropertySpacingOptionJson>()).Concat(json.Padding ?? Array.Empty<DesignPropertySpacingOptionJson>()).Any(option => string.IsNullOrWhiteSpace(option.Name)))
                        return $"Design property '{json.Name}' has a spacing option without a name";
                    break;
            }

            // Any other known type needs nothing beyond a name and a type.
            return null;
        }

        private static bool TryParseType(string text, out DesignPropertyType type)
        {
            // Parsing ignores case, so 'dropdown' gives DropDown. IsDefined then rejects numeric
            // text that parses to no named value, and null becomes an empty string that fails.
            return Enum.TryParse(text ?? "", true, out type) && Enum.IsDefined(typeof(DesignPropertyType), type);
        }

        private static DesignPropertyDefinition CreateDefinition(DesignPropertyJson json)
        {
            // The parse result is ignored because Validate has already accepted this type.
            TryParseType(json.Type, out var type);
            // Options are built for every type, so a property without options gets an empty array.
            var options = (json.Options ?? Array.Empty<DesignPropertyOptionJson>())
                .Select(option => new DesignPropertyOptionDefinition(option.Name, option.Class, option.OldNames))
                .ToArray();

            return new DesignPropertyDefinition(json.Name, type, json.Category, json.Description, json.Class, options, json.OldNames)
            {
                MultiSelect = json.MultiSelect,
                Margin = CreateSpacingOptions(json.Margin),
                Padding = CreateSpacingOptions(json.Padding)
            };
        }

        private static IReadOnlyList<DesignPropertySpacingOptionDefinition> CreateSpacingOptions(DesignPropertySpacingOptionJson[] options)
        {
            return (options ?? Array.Empty<DesignPropertySpacingOptionJson>())
                .Select(option => new DesignPropertySpacingOptionDefinition(option.Name, null,
                    CreateSpacingValue(option.Top), CreateSpacingValue(option.Right), CreateSpacingValue(option.Bottom), CreateSpacingValue(option.Left)))
                .ToArray();
        }

        private static DesignPropertySpacingValue CreateSpacingValue(DesignPropertySpacingValueJson side)
        {
            // A missing side stays null instead of becoming an empty value.
            return side == null ? null : new DesignPropertySpacingValue(side.Class, side.OldNames);
        }
    }
}
