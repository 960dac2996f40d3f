/*
 * Finds stored design property values that no applicable definition accepts and builds renamers
 * for them. It then applies chosen renamers inside one call to the global transaction manager. For
 * each missing value, every applicable definition is tried, so one value can yield several
 * renamers. Both public methods do nothing when no project is open.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;

namespace Zenranix.Modeler.WebUI.Forms.Widgets;

[Service]
public class DesignPropertiesRenamer(IProjectManager projectManager, IGlobalTransactionManager globalTransactionManager)
    : IDesignPropertiesRenamer
{
    private readonly AppearanceRenamerFactory renamerFactory = new();

    public IEnumerable<IStoredDesignPropertyRenamer> GetStoredDesignPropertyRenamers(Appearance appearance)
    {
        if (projectManager.Project == null)
        {
            return [];
        }

        if (appearance.GetDocument() is INamedDocument { Excluded: true })
        {
            return [];
        }
        var applicableProperties = appearance.GetApplicableDesignProperties();

        var renamers = new List<IStoredDesignPropertyRenamer>();
        // A value is missing when no definition has its key. It is also missing when the
        // definition with its key is a dropdown, color picker or toggle button group whose options
        // lack the stored option.
        foreach (var designPropertyValue in appearance.DesignProperties.Where(property =>
                     IsMissing(property, applicableProperties)))
        {
            foreach (var propertyDefinition in applicableProperties)
            {
                var rename = renamerFactory.CreateRenamers(appearance, designPropertyValue, propertyDefinition)
                    .FirstOrDefault(renamer => renamer.CanRename());
                if (rename != null)
                {
                    renamers.Add(rename);
                }
            }
        }

        return renamers;
    }


    public void UpdateAllRenamedDesignProperties(IEnumerable<IStoredDesignPropertyRenamer> renamed)
    {
        if (projectManager.Project == null)
        {
            return;
        }
        
        // Every rename runs inside this single transaction, under the given name.
        globalTransactionManager.Do(
            (LocalizableString)"Update renamed design properties",
            () =>
            {
                foreach(var d in renamed) {
                    d.Rename();
                }
            }
        );
    }

    private static bool IsMissing(DesignPropertyValue designPropertyValue,
        IEnumerable<DesignPropertyDefinition> applicableProperties)
    {
        return !applicableProperties.Any(propertyDefinition =>
            propertyDefinition.Name == designPropertyValue.Key &&
            !IsMissingDesignPropertyOption(designPropertyValue, propertyDefinition));
    }

    private static bool IsMissingDesignPropertyOption(DesignPropertyValue designPropertyValue,
        DesignPropertyDefinition? propertyDefinition)
    {
        // Values that are not options, or definitions of any other type, never count as missing an
        // option.
        return designPropertyValue.Value is OptionDesignPropertyValue optionDesignPropertyValue &&
               propertyDefinition is
               {
                   Type: DesignPropertyType.DropDown or DesignPropertyType.ColorPicker or
                   DesignPropertyType.ToggleButtonGroup
               } &&
               propertyDefinition.Options.All(o => o.Name != optionDesignPropertyValue.Option);
    }
}
