/*
 * Validates the design properties stored on each appearance in a project and reports the results
 * as problems. Nothing is checked while theme settings have upgrade conflicts. For each appearance
 * that has properties and is not excluded, duplicate keys produce one error and end its checks.
 * Otherwise the renamer service is asked for renamers: if it returns any, they are collected; if
 * not, and theme settings are valid, each property is checked on its own. All collected renamers
 * end up under a single error whose task applies them together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Projects.Checks;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;

namespace Zenranix.Modeler.WebUI.Forms.Widgets;

[Service]
public class DesignPropertiesCheck(
    IDesignPropertiesRenamer designPropertiesRenamer,
    IThemeSettingsManager themeSettingsManager
) : IProjectCheck
{
    public int Weight => 4;

    public void Check(IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
    {
        // With upgrade conflicts present, this check adds no problems at all, not even
        // duplicate-key errors.
        if (themeSettingsManager.HasAtlasUpgradeConflicts)
        {
            return;
        }

        List<IStoredDesignPropertyRenamer> designPropertyRenamers = [];

        foreach (var appearance in project.GetAllStorageObjects<Appearance>())
        {
            // Appearances with no design properties, or whose document is excluded, are skipped
            // without any problem.
            if (!appearance.DesignProperties.Any() || appearance.GetDocument() is INamedDocument { Excluded: true })
            {
                continue;
            }

            // An appearance with duplicate keys gets only the duplicate error, and no renamers or
            // per-property checks are run for it.
            if (CheckForConflictingDuplicateDesignProperties(appearance, problems))
            {
                continue;
            }

            var renamers = designPropertiesRenamer.GetStoredDesignPropertyRenamers(appearance).ToList();
            // When renamers exist for an appearance, its per-property checks are skipped, so its
            // properties produce no per-property problems.
            if (renamers.Any())
            {
                designPropertyRenamers.AddRange(renamers);
            }
            else if (!themeSettingsManager.HasInvalidThemeSettings)
            {
                CheckDesignProperties(appearance, problems);
            }
        }

        // One error covers every appearance, and the registered action captures the whole list, so
        // running it renames everything collected in one call.
        if (designPropertyRenamers.Any())
        {
            problems
                .AddError(ProblemDescriptions
                    .CE6087__DESIGN_PROPERTIES_HAVE_BEEN_RENAMED_AND_NEED_TO_BE_UPDATED).AddTasks(
                        (taskRegistry, updaterFactory) =>
                        {
                            taskRegistry.RegisterBasicAction(
                                "Update all renamed design properties in project",
                                () =>
                                {
                                    designPropertiesRenamer.UpdateAllRenamedDesignProperties(designPropertyRenamers);
                                });
                        }
                    );
        }
    }

    public void OnProjectClosed()
    {
        // Intentionally left blank
    }

    private void CheckDesignProperties(Appearance appearance, IProblems problems)
    {
        var applicableProperties = appearance.GetApplicableAndExcludedDesignProperties();
        // For modules from the app store, reportWarnings is false, so excluded properties there
        // are not reported.
        var isFromAppStore = appearance.GetModule().FromAppStore;

        foreach (var property in appearance.DesignProperties)
        {
            var error = CheckProperty(property, applicableProperties, reportWarnings: !isFromAppStore);
            if (OptionUtil.IsNone(error))
            {
                continue;
            }

            if (error.Value.IsWarning)
            {
                problems.AddWarning(error.Value.ToProblem()).At(property);
            }
            else
            {
                problems.AddError(error.Value.ToProblem()).At(property);
            }
        }
    }

    /// <summary>
    /// The definition is looked up by targetKey when given, else by the property's own key. For
    /// example, targetKey "b" checks a property keyed "a" against definition "b". The checks run in
    /// order (unsupported or excluded, type, option), and the first one that fires is returned.
    /// </summary>
    internal static Option<IDesignPropertyError> CheckProperty(DesignPropertyValue property,
        IEnumerable<DesignPropertyDefinition> applicableProperties, string? targetKey = null, bool reportWarnings = false)
    {
        var propertyDefinition = applicableProperties.FirstOrDefault(p => p.Name == (targetKey ?? property.Key));

        var unsupported = CheckForUnsupportedProperty(property, propertyDefinition, reportWarnings);
        if (unsupported.HasValue)
            return unsupported;
        var typeMismatch = CheckPropertyType(property, propertyDefinition);
        return typeMismatch.HasValue ? typeMismatch : CheckPropertyOptionValue(property, propertyDefinition);
    }

    private static Option<IDesignPropertyError>
        CheckForUnsupportedProperty(DesignPropertyValue property, DesignPropertyDefinition? propertyDefinition,
            bool reportWarnings = false)
    {
        // A missing definition is always reported, whatever reportWarnings is.
        if (propertyDefinition is null)
        {
            return new UnsupportedDesignProperty(property);
        }

        // When reportWarnings is false, an excluded definition falls through to the type and
        // option checks. The error names the last entry of DefinedIn.
        if (propertyDefinition.IsExcluded & reportWarnings)
        {
            return new ExcludedDesignProperty(property,
                propertyDefinition.DefinedIn.LastOrDefault(),
                propertyDefinition.ExcludedBy);
        }

        return Option.None;
    }

    private static Option<IDesignPropertyError> CheckPropertyType(DesignPropertyValue property,
        DesignPropertyDefinition? propertyDefinition)
    {
        if (propertyDefinition is null)
        {
            return Option.None;
        }

        if (propertyDefinition.IsCompatible(property))
        {
            return Option.None;
        }

        return new DesignPropertyTypeMismatch(property, propertyDefinition.Type, property.Value);
    }

    private static Option<IDesignPropertyError> CheckPropertyOptionValue(DesignPropertyValue property,
        DesignPropertyDefinition? propertyDefinition)
    {
        if (propertyDefinition is null)
        {
            return Option.None;
        }

        // Only option values are checked, and their option must match a name in AllOptions.
        if (property.Value is OptionDesignPropertyValue { } optionDesignPropertyValue &&
            !propertyDefinition.AllOptions.Any(o => o.Name == optionDesignPropertyValue.Option))
        {
            return new MissingDesignPropertyOption(property, optionDesignPropertyValue.Option);
        }

        return Option.None;
    }

    private bool CheckForConflictingDuplicateDesignProperties(Appearance appearance, IProblems problems)
    {
        // The duplicate keys are joined with commas into the message, and the error is placed on
        // the appearance rather than on a property.
        var duplicateKeys = Zenranix.Modeler.Utility.EnumerableUtil.Duplicates(
            appearance.DesignProperties,
            dp => dp.Key);

        var list = duplicateKeys.ToList();
        if (!list.Any())
        {
            return false;
        }

        problems.AddError(
                ProblemDescriptions.CE3946__APPEARANCE_HAS_DUPLICATE_DESIGN_PROPERTIES(
                    Zenranix.Modeler.Utility.EnumerableUtil.CommaSeparated(list)))
            .At(appearance);
        // True tells Check to skip renaming and property checks for this appearance.
        return true;
    }
}
