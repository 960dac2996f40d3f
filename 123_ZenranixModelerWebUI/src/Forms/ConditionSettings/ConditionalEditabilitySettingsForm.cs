/*
 * Edits a widget's conditional editability in a dialog that works on local copies. The constructor
 * reads the widget's settings into fields, the controls edit only those fields, and OnOKPressed
 * writes them back. The dialog offers two alternatives: an attribute of the enclosing entity with
 * a tick per value, or an expression. Validation rejects choosing both, choosing the attribute
 * option without an attribute, and ticking no value. Saving always leaves the widget conditionally
 * editable and creates settings when it had none.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms.ConditionSettings
{
    /// <summary>
    /// The dialog that edits when a widget is editable: for the values of an attribute of the
    /// context object or for an expression. The choices are kept here; OK writes them to the
    /// widget's editability settings and makes the widget conditionally editable.
    /// </summary>
    public class ConditionalEditabilitySettingsForm : DefaultFormSpec
    {
        /// <summary>
        /// One row of the conditions grid: a value of the attribute and whether the widget is
        /// editable for it.
        /// </summary>
        private class ValueCondition
        {
            public string AttributeValue { get; set; }
            public bool Editable { get; set; }
        }

        private readonly ConditionallyEditableWidget element;
        private readonly IEntity entity;
        private bool useAttribute;
        private IAttr attribute;
        private List<ValueCondition> valueConditions;
        private bool useExpression;
        private string expression;

        public ConditionalEditabilitySettingsForm(ConditionallyEditableWidget element)
        {
            this.element = element;
            // Null when the widget has no enclosing entity; the attribute list is then empty.
            entity = element.FindEnclosingEntity();
            var settings = element.ConditionalEditabilitySettings;

            // Null settings leave both options off, with no attribute and an empty expression.
            useAttribute = settings?.AttributeId != null;
            attribute = settings?.Attribute;
            // Stored ticks are matched to the attribute's current values. A value with no stored
            // condition starts ticked, and a condition for a value the attribute no longer has is
            // dropped.
            valueConditions = ValuesOf(attribute, settings?.Conditions);
            useExpression = settings?.Expression != null;
            expression = settings?.Expression?.ToString() ?? "";
        }

        public override string Title => "Condition for editable";

        public override void CollectControls(IGroup properties, IUIFrameworkForm uiForm)
        {
            var prefix = "Make " + Description.Type(element, true) + " conditionally editable based on ";
            CollectAttributeProperties(properties.AddGroupBox("Attribute"), prefix);
            CollectExpressionProperties(properties.AddGroupBox("Expression"), prefix);
        }

        private void CollectAttributeProperties(IGroup grp, string prefix)
        {
            grp.AddCheckBox(prefix + "attribute value").Get(() => useAttribute).Set(v => useAttribute = v);

            // Only boolean and enumeration attributes have a fixed set of values to tick.
            var attributes = entity == null
                ? new List<IAttr>()
                : entity.GetAttributes(true, true).FindAll(a => a.Type is BooleanAttributeType || a.Type is EnumerationAttributeType);
            grp.AddComboBox("Attribute", attributes, a => a.NameAndType)
                .Get(() => attribute)
                .Set(a =>
                {
                    attribute = a;
                    // Picking another attribute discards the old ticks, and every value of the new
                    // attribute starts ticked.
                    valueConditions = ValuesOf(a, null);
                })
                .Editable(useAttribute)
                .Validate(() => useAttribute && attribute == null ? new Validation(ValidationType.Error, "Please select an attribute.") : null);
            grp.AddLabel("Only attributes of type boolean and enumeration can be used here.").IndentControlMargin();

            grp.AddGrid("Conditions", () => valueConditions, config =>
                {
                    config.AddTextColumn("Attribute value", 2, c => c.AttributeValue);
                    config.AddCheckBoxColumn("Editable", 1, c => c.Editable).Set((c, v) => c.Editable = v);
                })
                .Editable(useAttribute)
                .Validate(() => useAttribute && valueConditions.All(c => !c.Editable)
                    ? new Validation(ValidationType.Error, "The element is never editable. Please check at least one box.")
                    : null);
        }

        private void CollectExpressionProperties(IGroup grp, string prefix)
        {
            grp.AddCheckBox(prefix + "expression").Get(() => useExpression).Set(v => useExpression = v);
            grp.AddTextBox("Expression")
                .Get(() => expression)
                .Set(v => expression = v)
                .Editable(useExpression)
                .Validate(() => useExpression && useAttribute ? new Validation(ValidationType.Error, "Use either an attribute or an expression.") : null);
        }

        /// <summary>
        /// The values of a boolean or enumeration attribute, each ticked as in the given
        /// conditions (ticked when it has none).
        /// </summary>
        private static List<ValueCondition> ValuesOf(IAttr attr, IEnumerable<Condition> conditions)
        {
            IEnumerable<string> values = Enumerable.Empty<string>();
            // A boolean offers "true" and "false", an enumeration offers its value names, and any
            // other type offers none.
            if (attr?.Type is BooleanAttributeType)
                values = new[] { "true", "false" };
            else if (attr?.Type is EnumerationAttributeType enumerationType)
                values = enumerationType.EnumerationId.ApplyResolve(attr)?.Values.Select(v => v.Name) ?? values;
            var stored = conditions?.ToList() ?? new List<Condition>();
            return values.Select(value => new ValueCondition
            {
                AttributeValue = value,
                Editable = stored.FirstOrDefault(c => c.AttributeValue == value)?.EditableVisible ?? true,
            }).ToList();
        }

        public override bool OnOKPressed()
        {
            // Existing settings are reused and overwritten; new ones are created only when the
            // widget has none.
            var settings = element.ConditionalEditabilitySettings ?? new ConditionalEditabilitySettings(element);
            settings.AttributeId = useAttribute ? attribute?.Identifier : null;
            // Conditions are rebuilt from the grid, and they stay empty when the attribute option
            // is off.
            settings.Conditions.Clear();
            if (useAttribute)
                foreach (var valueCondition in valueConditions)
                    settings.Conditions.Add(new Condition(settings, valueCondition.AttributeValue, valueCondition.Editable));
            // A blank expression counts as no expression, even with the option ticked.
            settings.Expression = useExpression && !string.IsNullOrWhiteSpace(expression) ? MicroflowExpression.FromString(expression) : null;
            element.ConditionalEditabilitySettings = settings;
            // The widget becomes conditionally editable whichever option was chosen.
            element.Editable = EditableEnum.Conditional;
            return true;
        }
    }
}
