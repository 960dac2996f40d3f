/*
 * Edits when an element is shown, through a dialog that works on private copies of the settings.
 * The constructor reads the stored settings into fields. The Collect methods bind checkboxes, a
 * combo box, a text box and two grids to those fields through getter and setter lambdas.
 * OnOKPressed then writes the fields back into the element's settings object. Nothing is written
 * to the element before OnOKPressed. The validators read the same fields, so they judge the
 * current edits.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.Forms.ConditionSettings
{
    /// <summary>
    /// The dialog that edits when an element is visible: for the values of an attribute of the
    /// context object or an expression, for some module roles, or regardless of security. The
    /// choices are kept here and written to the element's settings when OK is pressed.
    /// </summary>
    public class ConditionalVisibilitySettingsForm : DefaultFormSpec
    {
        /// <summary>
        /// One row of the attribute-value grid: a possible value of the chosen attribute and
        /// whether the element shows for that value.
        /// </summary>
        private class ValueCondition
        {
            public string AttributeValue { get; set; }
            public bool Visible { get; set; }
        }

        /// <summary>
        /// One row of the module-role grid; on OK only the identifiers of ticked rows are stored.
        /// </summary>
        private class ModuleRoleCondition
        {
            public ModuleRole ModuleRole { get; set; }
            public bool Visible { get; set; }
        }

        private readonly IConditionallyVisible element;
        /// <summary>
        /// Null when the element has no enclosing entity, which leaves the attribute combo box with
        /// nothing to choose.
        /// </summary>
        private readonly IEntity entity;
        private bool useAttribute;
        private IAttr attribute;
        /// <summary>
        /// Not readonly because choosing another attribute replaces the whole list; the grid reads
        /// it through a lambda, so it picks up the new list.
        /// </summary>
        private List<ValueCondition> valueConditions = new List<ValueCondition>();
        private bool useExpression;
        private string expression;
        private bool useModuleRoles;
        private readonly List<ModuleRoleCondition> moduleRoleConditions = new List<ModuleRoleCondition>();
        private bool ignoreSecurity;

        public ConditionalVisibilitySettingsForm(IConditionallyVisible element)
        {
            this.element = element;
            entity = element.FindEnclosingEntity();
            var settings = element.ConditionalVisibilitySettings;

            // The checkbox follows AttributeId while the combo box shows Attribute; with no
            // settings at all every option starts off and the lists are built from defaults.
            useAttribute = settings?.AttributeId != null;
            attribute = settings?.Attribute;
            valueConditions = ValuesOf(attribute, settings?.Conditions);
            useExpression = settings?.Expression != null;
            // The expression is edited as text; an absent expression shows as an empty box.
            expression = settings?.Expression?.ToString() ?? "";
            ignoreSecurity = settings?.IgnoreSecurity ?? false;

            // Example: stored ids {A} with module roles A and B give useModuleRoles true, A ticked
            // and B unticked; no stored ids give useModuleRoles false with both ticked.
            var roleIds = settings?.ModuleRoleIds ?? new List<ModuleRoleIdentifier>();
            useModuleRoles = roleIds.Count > 0;
            // With no roles chosen yet every role starts ticked.
            foreach (var moduleRole in element.GetModule().ModuleSecurity.ModuleRolesSorted)
                moduleRoleConditions.Add(new ModuleRoleCondition { ModuleRole = moduleRole, Visible = roleIds.Count == 0 || roleIds.Contains(moduleRole.Identifier) });
        }

        public override string Title => "Condition for visible";

        public override void CollectControls(IGroup properties, IUIFrameworkForm uiForm)
        {
            // Description.Type names the kind of element, and this prefix begins the label of each
            // of the three option checkboxes.
            var prefix = "Make " + Description.Type(element, true) + " conditionally visible based on ";
            CollectAttributeProperties(properties.AddGroupBox("Attribute"), prefix);
            CollectExpressionProperties(properties.AddGroupBox("Expression"), prefix);
            CollectModuleRolesProperties(properties.AddGroupBox("Module roles"), prefix);
            // Ignore security is bound on its own and is stored on OK whatever the other options
            // are.
            properties.AddGroupBox("Ignore security").AddCheckBox("Show the element even if security says it should be hidden.")
                .Get(() => ignoreSecurity)
                .Set(v => ignoreSecurity = v);
        }

        private void CollectAttributeProperties(IGroup grp, string prefix)
        {
            grp.AddCheckBox(prefix + "attribute value").Get(() => useAttribute).Set(v => useAttribute = v);

            // Only boolean and enumeration attributes have a fixed set of values to tick.
            var attributes = entity == null
                ? new List<IAttr>()
                : entity.GetAttributes(true, true).FindAll(a => a.Type is BooleanAttributeType || a.Type is EnumerationAttributeType);
            // Picking an attribute calls ValuesOf with no conditions, so every value of the new
            // attribute starts ticked and the ticks made for the previous attribute are discarded.
            grp.AddComboBox("Attribute", attributes, a => a.NameAndType)
                .Get(() => attribute)
                .Set(a =>
                {
                    attribute = a;
                    valueConditions = ValuesOf(a, null);
                })
                .Editable(useAttribute)
                .Validate(() => useAttribute && attribute == null ? new Validation(ValidationType.Error, "Please select an attribute.") : null);
            grp.AddLabel("Only attributes of type boolean and enumeration can be used here.").IndentControlMargin();

            // The validator runs over the current list; with the attribute option on and no values
            // listed, All is true on the empty list, so this error also shows when no attribute is
            // chosen.
            grp.AddGrid("Conditions", () => valueConditions, config =>
                {
                    config.AddTextColumn("Attribute value", 2, c => c.AttributeValue);
                    config.AddCheckBoxColumn("Visible", 1, c => c.Visible).Set((c, v) => c.Visible = v);
                })
                .Editable(useAttribute)
                .Validate(() => useAttribute && valueConditions.All(c => !c.Visible)
                    ? new Validation(ValidationType.Error, "The element is never visible. Please check at least one box.")
                    : null);
        }

        private void CollectExpressionProperties(IGroup grp, string prefix)
        {
            grp.AddCheckBox(prefix + "expression").Get(() => useExpression).Set(v => useExpression = v);
            // The text is only parsed when OK is pressed; the validator reports an error when the
            // attribute and expression options are both on.
            grp.AddTextBox("Expression")
                .Get(() => expression)
                .Set(v => expression = v)
                .Editable(useExpression)
                .Validate(() => useExpression && useAttribute ? new Validation(ValidationType.Error, "Use either an attribute or an expression.") : null);
        }

        private void CollectModuleRolesProperties(IGroup grp, string prefix)
        {
            grp.AddCheckBox(prefix + "module roles").Get(() => useModuleRoles).Set(v => useModuleRoles = v);
            // The validator uses TrueForAll, which is true on an empty list, so a module with no
            // roles plus the option on also reports the never-visible error.
            grp.AddGrid("Module roles", () => moduleRoleConditions, config =>
                {
                    config.AddTextColumn("Module role", 2, c => c.ModuleRole.Name);
                    config.AddCheckBoxColumn("Visible", 1, c => c.Visible).Set((c, v) => c.Visible = v);
                })
                .Editable(useModuleRoles)
                .Validate(() => useModuleRoles && moduleRoleConditions.TrueForAll(c => !c.Visible)
                    ? new Validation(ValidationType.Error, "The element is never visible. Please check at least one box.")
                    : null);
        }

        /// <summary>
        /// The values of a boolean or enumeration attribute, each ticked as in the given
        /// conditions (ticked when it has none).
        /// </summary>
        private static List<ValueCondition> ValuesOf(IAttr attr, IEnumerable<Condition> conditions)
        {
            // Starts empty, so a null attribute or an attribute of any other type gives an empty
            // list.
            IEnumerable<string> values = Enumerable.Empty<string>();
            // Boolean values are the literal strings true and false, matched to stored conditions
            // by exact string comparison.
            if (attr?.Type is BooleanAttributeType)
                values = new[] { "true", "false" };
            else if (attr?.Type is EnumerationAttributeType enumerationType)
                values = enumerationType.EnumerationId.ApplyResolve(attr)?.Values.Select(v => v.Name) ?? values;
            // Materialized once, so the per-value lookup below does not enumerate the caller's
            // sequence again.
            var stored = conditions?.ToList() ?? new List<Condition>();
            // Example: values Red, Green and Blue with one stored condition for Green set not
            // visible give Red ticked, Green unticked and Blue ticked. Stored conditions for
            // values the attribute no longer has are dropped, and when a value is stored twice the
            // first match wins.
            return values.Select(value => new ValueCondition
            {
                AttributeValue = value,
                Visible = stored.FirstOrDefault(c => c.AttributeValue == value)?.EditableVisible ?? true,
            }).ToList();
        }

        public override bool OnOKPressed()
        {
            // Reuses the element's settings object when it has one and otherwise creates one for
            // the element; either way the object is assigned back at the end.
            var settings = element.ConditionalVisibilitySettings ?? new ConditionalVisibilitySettings(element);
            settings.AttributeId = useAttribute ? attribute?.Identifier : null;
            // Conditions are cleared and rebuilt every time, so rows from an earlier attribute
            // never remain; with the attribute option off the list stays empty and AttributeId is
            // null.
            settings.Conditions.Clear();
            if (useAttribute)
                foreach (var valueCondition in valueConditions)
                    settings.Conditions.Add(new Condition(settings, valueCondition.AttributeValue, valueCondition.Visible));
            // A blank or whitespace-only expression is stored as null, so the dialog reopens with
            // the expression option off.
            settings.Expression = useExpression && !string.IsNullOrWhiteSpace(expression) ? MicroflowExpression.FromString(expression) : null;
            // Only ticked roles are stored; an empty list makes the constructor treat the option
            // as off the next time the dialog opens.
            settings.ModuleRoleIds.Clear();
            if (useModuleRoles)
                foreach (var moduleRoleCondition in moduleRoleConditions.Where(c => c.Visible))
                    settings.ModuleRoleIds.Add(moduleRoleCondition.ModuleRole.Identifier);
            settings.IgnoreSecurity = ignoreSecurity;
            element.ConditionalVisibilitySettings = settings;
            // Always returns true.
            return true;
        }
    }
}
