/*
 * Implements a find query for design properties. The user narrows the search by platform, by the
 * widget or model type a property is defined for, by the property itself and, for drop-down and
 * toggle properties, by a value condition. The query then lists each matching themable object in
 * the form documents of user and Marketplace modules. CollectControls rebuilds the controls in
 * that order from a snapshot of all design properties, and each step discards selections that the
 * earlier ones have made invalid. ValidateSearch and PerformQuery read the same selection fields,
 * so they depend on CollectControls having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.ModelSDK.Client;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Projects;

namespace Zenranix.Modeler.WebUI.Atlas.DesignProperties
{
    internal class FindDesignProperties : FindQueryBase
    {
        private readonly IProject project;
        private readonly IThemeSettingsManager themeSettingsManager;

        /// <summary>
        /// Snapshot taken in CollectControls; null until that method first runs.
        /// </summary>
        private ICollection<DesignPropertyDefinition> designProperties;
        /// <summary>
        /// Web is only the starting choice; it is replaced by the first available platform when no
        /// property targets Web.
        /// </summary>
        private SupportedPlatform selectedPlatform = SupportedPlatform.Web;
        /// <summary>
        /// Key of the widget or model type chosen under "Defined for"; null means nothing is
        /// chosen, which leaves the property list empty.
        /// </summary>
        private string selectedDefinedFor;
        private DesignPropertyDefinition selectedProperty;
        /// <summary>
        /// Starts as All, the enum's first member, so a newly chosen property matches on
        /// applicability alone.
        /// </summary>
        private ValueMode selectedMode;
        private string selectedValue;

        public FindDesignProperties(IProject project, IThemeSettingsManager themeSettingsManager)
        {
            this.project = project;
            this.themeSettingsManager = themeSettingsManager;
        }

        public override string SearchText => "design properties";

        public override void CollectControls(IGroup group)
        {
            // ToArray fixes the list for this round of controls, so every later step and the
            // search use the same properties.
            designProperties = themeSettingsManager.GetAllDesignProperties().ToArray();
            if (!designProperties.Any())
            {
                group.AddLabel("This project does not have any design properties.");
                return;
            }

            // Order matters: each step filters by the selections the previous steps have just
            // corrected.
            CollectPlatformControls(group);
            CollectDefinedForControls(group);
            CollectDesignPropertyControls(group);
            CollectValueControls(group);
        }

        private void CollectPlatformControls(IGroup group)
        {
            // The property list is non-empty here, so the set has at least one platform and First
            // below cannot fail.
            var platforms = designProperties.Select(d => d.Platform).ToSet();
            if (!platforms.Contains(selectedPlatform))
            {
                selectedPlatform = platforms.First();
            }
            // The platform choice is only shown when properties exist for more than one platform;
            // otherwise the only platform that has properties stays in effect.
            if (platforms.Count > 1)
            {
                group
                    .AddRadioButtons("Platform", platforms, EnumUtil.GetCaption)
                    .Get(() => selectedPlatform)
                    .Set(value => selectedPlatform = value);
            }
        }

        private void CollectDefinedForControls(IGroup group)
        {
            // Only keys with a caption are offered, so a key that matches neither a widget nor a
            // model type is dropped and its properties cannot be searched.
            var definedFor = designProperties
                .Where(d => d.Platform == selectedPlatform)
                .Select(d => d.DefinedFor)
                .Distinct()
                .Select(name => (Name: name, Caption: GetDefinedForCaption(name)))
                .Where(x => !string.IsNullOrEmpty(x.Caption))
                .ToArray();
            // A choice carried over from another platform is cleared when the current platform has
            // no properties for that key.
            if (selectedDefinedFor != null && definedFor.All(x => x.Name != selectedDefinedFor))
            {
                selectedDefinedFor = null;
            }
            group
                .AddComboBox("Defined for", definedFor.OrderBy(x => x.Caption), x => x.Caption)
                .Get(() => definedFor.SingleOrDefault(x => x.Name == selectedDefinedFor))
                .Set(value => selectedDefinedFor = value.Name)
                .Editable(definedFor.Any());
        }

        private void CollectDesignPropertyControls(IGroup group)
        {
            // Shadows the field with just the properties for the chosen platform and key, or none
            // when no key is chosen.
            var designProperties = selectedDefinedFor == null
                ? Array.Empty<DesignPropertyDefinition>()
                : this.designProperties
                .Where(d => d.Platform == selectedPlatform && d.DefinedFor == selectedDefinedFor)
                .ToArray();
            // When the selection is missing from the new list, a property with the same name is
            // kept if one exists. For example, switching platform while "Defined for" stays valid
            // keeps a same-named property; otherwise the selection becomes null.
            if (!designProperties.Contains(selectedProperty))
            {
                SetProperty(designProperties.FirstOrDefault(p => p.Name == selectedProperty?.Name));
            }
            group
                .AddComboBox("Design property", designProperties, p => p.Name)
                .Get(() => selectedProperty)
                .Set(SetProperty)
                .Editable(designProperties.Any());
        }

        private void CollectValueControls(IGroup group)
        {
            // Only drop-down and toggle properties get value controls. With no property or another
            // type, the mode stays All, because SetProperty resets it on a type change.
            switch (selectedProperty?.Type)
            {
                case DesignPropertyType.DropDown:
                    group
                        .AddRadioButtonsEnum<ValueMode>("Search for")
                        .Get(() => selectedMode)
                        .Set(SetValueMode);

                    // A stored value that is not an option of the current property is cleared, so
                    // validation asks for a new one.
                    if (selectedMode == ValueMode.SpecificValue)
                    {
                        var options = selectedProperty.Options.Select(o => o.Name).ToList();
                        if (!options.Contains(selectedValue))
                        {
                            selectedValue = null;
                        }
                        group
                            .AddComboBox("Value", options, v => v)
                            .Get(() => selectedValue)
                            .Set(v => selectedValue = v);
                    }
                    break;
                case DesignPropertyType.Toggle:
                    // Toggles are only set or not set, so SpecificValue is left out of the
                    // choices.
                    group
                        .AddRadioButtons("Search for", EnumUtil.GetValues<ValueMode>().Except(new[] { ValueMode.SpecificValue }), EnumUtil.GetCaption)
                        .Get(() => selectedMode)
                        .Set(SetValueMode);
                    break;
            }
        }

        /// <summary>
        /// A change to a property of another type resets the mode to All, which also clears the
        /// value. For example, going from a drop-down searched for a specific value to a toggle
        /// leaves mode All and value null, so a toggle never keeps SpecificValue.
        /// </summary>
        private void SetProperty(DesignPropertyDefinition property)
        {
            if (selectedProperty == property)
                return;

            if (selectedProperty?.Type != property?.Type)
            {
                SetValueMode(ValueMode.All);
            }

            selectedProperty = property;
        }

        /// <summary>
        /// Every real mode change clears the chosen value, so a value picked for an earlier
        /// SpecificValue search is never reused.
        /// </summary>
        private void SetValueMode(ValueMode mode)
        {
            if (selectedMode == mode)
                return;

            selectedMode = mode;
            selectedValue = null;
        }

        private string GetDefinedForCaption(string key)
        {
            // Widget types are checked first; the model type scan only runs when no widget type
            // matches the key.
            var widgetType = project.GetWidgetPackageManager().FindWidgetType(key);
            if (widgetType != null)
                return widgetType.Name;

            // Scans all cached types for one whose SDK name, after its last '$', equals the key;
            // the first match's description becomes the caption.
            var typeCaption = Database.TypeCache
                .GetAllTypes()
                .Select(t => t.Type)
                .Where(t => GetSdkName(t) == key)
                .Select(t => Description.Type(t))
                .FirstOrDefault();
            if (typeCaption != null)
                return typeCaption;

            return null;
        }

        /// <summary>
        /// Checks run in order and the first failure is returned; designProperties must already
        /// have been filled by CollectControls.
        /// </summary>
        public override Result ValidateSearch()
        {
            if (!designProperties.Any())
                return Result.Failure("This project does not have any design properties.");

            if (selectedProperty == null)
                return Result.Failure("Please select a design property.");

            if (selectedMode == ValueMode.SpecificValue && selectedValue == null)
                return Result.Failure("Please select a value for the design property.");

            return Result.Success();
        }

        public override FindResultSet PerformQuery()
        {
            // The three column titles match, in order, the three values CreateFindResult builds
            // for each row.
            var findResults = new FindResultSet(new[]
            {
                "Widget",
                "Design property",
                "Value"
            });

            // Scans every form document in all app modules (user and Marketplace ones), and adds a result for each themable
            // object that matches.
            project.GetModules(ModuleCategory.AppStoreAndUser).ForEach(module =>
            {
                module.GetDocuments(true).OfType<FormBase>().ForEach(form =>
                {
                    // Each themable object passing MatchesQuery becomes its own row, so one form
                    // can yield several rows.
                    form.GetAllStorageObjects<IThemable>().Where(MatchesQuery).ForEach(themable =>
                    {
                        findResults.Add(CreateFindResult(form, themable));
                    });
                });
            });

            return findResults;
        }

        private FindResult CreateFindResult(IDocument document, IThemable themable)
        {
            // The first column is null when the object is not an INamedElement, since the cast
            // then gives null.
            return new FindResult(document, themable, new[]
            {
                    (themable as INamedElement)?.Name,
                    selectedProperty.Name,
                    GetDisplayValue(themable.Appearance, selectedProperty)
            });
        }

        private bool MatchesQuery(IThemable themable)
        {
            // An object whose applicable properties do not include the selection never matches,
            // even in All mode.
            if (!themeSettingsManager.GetApplicableDesignProperties(themable).Contains(selectedProperty))
                return false;

            if (selectedMode == ValueMode.All)
                return true;

            switch (selectedProperty.Type)
            {
                case DesignPropertyType.DropDown:
                    // Set and NotSet are decided by comparing the stored value with the empty
                    // string; SpecificValue needs an exact match with the chosen option name.
                    var value = themable.Appearance.GetDropdownDesignProperty(selectedProperty);
                    return selectedMode switch
                    {
                        ValueMode.Set => value != "",
                        ValueMode.NotSet => value == "",
                        ValueMode.SpecificValue => value == selectedValue,
                        _ => false
                    };
                case DesignPropertyType.Toggle:
                    // A toggle matches Set when on and NotSet when off; any other mode gives
                    // false.
                    var isSet = themable.Appearance.GetToggleDesignProperty(selectedProperty);
                    return (isSet && selectedMode == ValueMode.Set) || (!isSet && selectedMode == ValueMode.NotSet);
            }

            // Reached only for property types other than drop-down and toggle when the mode is not
            // All.
            return false;
        }

        /// <summary>
        /// Example: an SDK name of "MyModule$Button" gives "Button". A name without '$' is returned
        /// whole, and a type without the attribute or without an SDK name gives null.
        /// </summary>
        private static string GetSdkName(Type type)
        {
            var attribute = type.GetCustomAttribute<ModelClassAttribute>();
            if (attribute == null)
                return null;

            var sdkName = attribute.SdkName;
            if (sdkName == null)
                return null;

            return sdkName.Split('$').Last();
        }

        /// <summary>
        /// The null-conditional on Type also covers a null property, which then shows as an empty
        /// string.
        /// </summary>
        private static string GetDisplayValue(Appearance appearance, DesignPropertyDefinition property)
        {
            switch (property?.Type)
            {
                case DesignPropertyType.DropDown:
                    return appearance.GetDropdownDesignProperty(property);
                case DesignPropertyType.Toggle:
                    return appearance.GetToggleDesignProperty(property) ? "Yes" : "No";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Set and NotSet mean the property has or lacks a value; SpecificValue is only offered for
        /// drop-down properties.
        /// </summary>
        private enum ValueMode
        {
            All,
            Set,
            NotSet,
            SpecificValue
        }
    }
}
