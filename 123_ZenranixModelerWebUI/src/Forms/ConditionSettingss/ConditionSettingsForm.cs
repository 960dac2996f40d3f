/*
 * Builds the dialog that makes a container conditionally editable or visible, based on a boolean
 * or enumeration attribute's values, on module roles, or on ignoring security, showing only the
 * sections the container's AllowedConditionSettings permits. The constructor reads the current
 * settings to set the two "use" toggles and builds a staged checkbox list with one entry per
 * module role. Attribute conditions, the chosen attribute and the ignore-security flag are edited
 * directly on container.ConditionSettings. The toggles and role checkboxes are only written back
 * in OnOKPressed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Enumerations;
using Condition = Zenranix.Modeler.Enumerations.Condition;

namespace Zenranix.Modeler.WebUI.Forms.ConditionSettingss
{
    public class ConditionSettingsForm : DefaultFormSpec
    {
        public ConditionSettingsForm(IConditionSettingsContainer container, bool updated)
        {
            this.container = container;
            this.updated = updated;

            // The attribute section starts switched on whenever an attribute id is already stored.
            useAttribute = container.ConditionSettings.AttributeId != null;
            // The module role section starts switched on when at least one role id is stored.
            useModuleRoles = container.ConditionSettings.ModuleRoleIds.Count > 0;

            // The list must exist before InitModuleRoleConditions runs, because that method
            // appends to it.
            moduleRoleConditions = new List<ModuleRoleCondition>();
            InitModuleRoleConditions();
        }

        #region Module roles conditions

        /// <summary>
        /// Pairs a module role with the checkbox state the roles grid edits; these are staged
        /// copies and are not part of the stored settings.
        /// </summary>
        private class ModuleRoleCondition
        {
            public ModuleRole ModuleRole { get; set; }
            public bool EditableVisible { get; set; }
        }

        /// <summary>
        /// Adds one entry per role, in the order of ModuleRolesSorted. A role starts checked when
        /// its id is stored, or when no ids are stored at all. Example: stored {A} with roles A and
        /// B checks A only, while stored {} checks both.
        /// </summary>
        private void InitModuleRoleConditions()
        {
            foreach (var mr in container.GetModule().ModuleSecurity.ModuleRolesSorted)
            {
                moduleRoleConditions.Add(new ModuleRoleCondition
                {
                    ModuleRole = mr,
                    EditableVisible = Settings.ModuleRoleIds.Contains(mr.Identifier) ||
                                      Settings.ModuleRoleIds.Count == 0
                });
            }
        }
        #endregion

        public override string Title
        {
            // With a ConditionType of Visible this gives "Condition for Visible".
            get { return "Condition for " + container.ConditionType; }
        }

        public override void OnShown(IUIFrameworkForm form)
        {
            // The caller sets this flag, so the notice appears only when the settings were
            // adjusted before the dialog opened.
            if (updated)
            {
                Dialogs.Info(
                    "The conditions have been updated because the attribute and/or module roles were changed.");
            }
        }

        /// <summary>
        /// This is a live reference to the container's settings, so any edit made through it takes
        /// effect at once and is not staged until OK.
        /// </summary>
        private ConditionSettings Settings
        {
            get { return container.ConditionSettings; }
        }

        public override void CollectControls(IGroup properties, IUIFrameworkForm uiForm)
        {
            var containerName = Description.Type(container, true);
            var type = container.ConditionType.ToString().ToLowerInvariant();
            // Example: with a ConditionType of Visible, the prefix reads "Make <container
            // description> conditionally visible based on ".
            var prefix = "Make " + containerName + " conditionally " + type + " based on ";

            // Each group box is added only when its flag is set in AllowedConditionSettings, so a
            // container can offer any combination of the three.
            if (container.AllowedConditionSettings.HasFlag(AllowedConditionSettings.Attribute))
            {
                CollectAttributeProperties(properties.AddGroupBox("Attribute"), prefix);
            }

            if (container.AllowedConditionSettings.HasFlag(AllowedConditionSettings.ModuleRoles))
            {
                CollectModuleRolesProperties(properties.AddGroupBox("Module roles"), prefix);
            }

            if (container.AllowedConditionSettings.HasFlag(AllowedConditionSettings.IgnoreSecurity))
            {
                CollectIgnoreSecurityProperties(properties.AddGroupBox("Ignore security"));
            }
        }

        #region Attribute

        private bool useAttribute;

        private void CollectAttributeProperties(IGroup grp, string prefix)
        {
            // This checkbox writes only the local toggle; the stored attribute id is cleared in
            // OnOKPressed when the toggle is off.
            grp.AddCheckBox(prefix + "attribute value").Get(() => useAttribute).Set(v => useAttribute = v);

            var attributes = new KeyValueList<IAttr>();
            // If no condition entity is found, the combo box gets no choices.
            var entity = container.FindConditionEntity();
            if (entity != null)
            {
                // Only boolean and enumeration attributes are offered, and each is keyed by its
                // NameAndType text.
                var enumOrBooleanAttrs = entity.GetAttributes(true, true).FindAll(
                    a => a.Type is BooleanAttributeType || a.Type is EnumerationAttributeType);
                enumOrBooleanAttrs.ForEach(a => attributes.Add(a.NameAndType, a));
            }
            // The selection is passed straight to Settings.SetAttributeId, so a choice takes
            // effect before OK is pressed.
            grp.AddComboBox("Attribute", attributes.Values,
                attributes.FindKey)
                .Get(() => Settings.Attribute)
                .Set(Settings.SetAttributeId)
                .Editable(useAttribute)
                .Validate(() =>
                {
                    // No attribute is required while the attribute toggle is off.
                    if (!useAttribute) return null;

                    var validation = Settings.IsAttributeValid();
                    return validation.Failed
                        ? new Validation(ValidationType.Error, "Please select an attribute.")
                        : null;
                });
            grp.AddLabel("Only attributes of type boolean and enumeration can be used here.").IndentControlMargin();

            var typeLower = Description.Type(container, false);
            var editableOrVisible = container.ConditionType.ToString().ToLowerInvariant();
            grp.AddGrid("Conditions", () => Settings.Conditions, InitAttributeConditionsGrid, height: 181)
                .Editable(useAttribute)
                .Validate(() =>
                {
                    // Reports an error only when the attribute toggle is on and no condition is
                    // checked. An empty Conditions list also reports the error, because All is
                    // true on an empty sequence.
                    if (!useAttribute || !Settings.Conditions.All(c => !c.EditableVisible)) return null;

                    return new Validation(ValidationType.Error,
                        typeLower + " is never " + editableOrVisible + ". Please check at least one box.");
                });

            // The getter shows checked only when every condition is checked; the setter ticks or
            // clears all of them through UpdateTicked.
            grp.AddCheckBox("Check/uncheck all").Get(() => Settings.Conditions.All(c => c.EditableVisible))
                .Set(UpdateTicked).Editable(useAttribute);
        }

        /// <summary>
        /// Writes the same state to every attribute condition directly in the stored settings.
        /// </summary>
        private void UpdateTicked(bool ticked)
        {
            foreach (var condition in Settings.Conditions)
            {
                condition.EditableVisible = ticked;
            }
        }

        /// <summary>
        /// One row per condition in Settings.Conditions: its attribute value as text, and a
        /// checkbox headed by the condition type that writes EditableVisible.
        /// </summary>
        private void InitAttributeConditionsGrid(Controls.Grids.IEtoGridConfig<Condition> config)
        {
            config.AddTextColumn("Attribute value", 2, c => c.AttributeValue);
            config.AddCheckBoxColumn(
                container.ConditionType.ToString(),
                1,
                c => c.EditableVisible
                ).Set((c, v) => c.EditableVisible = v);

            config.MultiSelect = true;
        }
        #endregion

        #region Module roles

        /// <summary>
        /// The local toggle for the module role section; OnOKPressed reads it to decide whether
        /// role ids are replaced or cleared.
        /// </summary>
        private bool useModuleRoles;

        /// <summary>
        /// Staged role checkboxes that are copied into the settings only by OnOKPressed.
        /// </summary>
        private readonly List<ModuleRoleCondition> moduleRoleConditions;

        private void CollectModuleRolesProperties(IGroup properties, string prefix)
        {
            var typeLower = Description.Type(container, false);
            var editableOrVisible = container.ConditionType.ToString().ToLowerInvariant();

            properties.AddCheckBox(prefix + "module roles").Get(() => useModuleRoles).Set(v => useModuleRoles = v);

            properties.AddGrid("Conditions", () => moduleRoleConditions, InitModuleRoleConditionsGrid, height: 181)
                .Editable(useModuleRoles)
                .Validate(() =>
                {
                    // Same rule as for attribute conditions: the error appears only when the roles
                    // toggle is on and every role is unchecked.
                    if (!useModuleRoles || !moduleRoleConditions.TrueForAll(c => !c.EditableVisible)) return null;

                    return new Validation(ValidationType.Error,
                        typeLower + " is never " + editableOrVisible +
                        ". Please check at least one box.");
                });

            // Ticks or clears every staged role at once; the getter is true only when all of them
            // are checked.
            properties.AddCheckBox("Check/uncheck all").Get(() => moduleRoleConditions.All(c => c.EditableVisible))
                .Set(v => moduleRoleConditions.ForEach(c => c.EditableVisible = v)).Editable(useModuleRoles);
        }

        private void InitModuleRoleConditionsGrid(Controls.Grids.IEtoGridConfig<ModuleRoleCondition> config)
        {
            config.AddTextColumn("Module role", 2, c => c.ModuleRole.Name);
            config.AddCheckBoxColumn(
                container.ConditionType.ToString(),
                1,
                c => c.EditableVisible
                ).Set((c, v) => c.EditableVisible = v);

            config.MultiSelect = true;
        }
        #endregion

        #region Ignore security

        private void CollectIgnoreSecurityProperties(IGroup grp)
        {
            // Reads and writes IgnoreSecurity on the stored settings directly, with no staging.
            grp.AddCheckBox("Show the button even if security says it should be hidden.")
                .Get(() => container.ConditionSettings.IgnoreSecurity)
                .Set(v => container.ConditionSettings.IgnoreSecurity = v);
            grp.AddLabel("Use this on buttons where you want anonymous users to sign in.");
        }

        #endregion

        /// <summary>
        /// Applies the staged toggles and roles, then returns true. Example: roles A, B and C with
        /// B unchecked store [A, C]; with the roles toggle off, the stored ids are emptied.
        /// </summary>
        public override bool OnOKPressed()
        {
            if (!useAttribute)
            {
                // Clears the stored attribute id when the attribute toggle is off.
                Settings.SetAttributeId(null);
            }
            if (useModuleRoles)
            {
                var roleIds = moduleRoleConditions.FindAll(c => c.EditableVisible).ConvertAll(c => c.ModuleRole.Identifier);
                Settings.SetModuleRoleIds(roleIds);
            }
            else
            {
                // Clears the stored list in place rather than going through SetModuleRoleIds.
                Settings.ModuleRoleIds.Clear();
            }

            return true;
        }

        private readonly IConditionSettingsContainer container;
        private readonly bool updated;
    }
}
