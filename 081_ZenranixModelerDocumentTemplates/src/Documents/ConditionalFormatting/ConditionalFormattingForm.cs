// The "Condition for Visible" dialog of a table row, written from its caller (TableRowGridSpec opens it inside an undo
// step) and from ConditionSettings: the enumeration or boolean attribute of the enclosing entity that decides, and for
// each of its values whether the element is visible.
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.DocumentTemplates.Documents.ConditionalFormatting
{
    internal class ConditionalFormattingForm : Form
    {
        /// <summary>
        /// This placeholder is a string, not an Attr, so selecting it clears the attribute in
        /// AttributeChanged.
        /// </summary>
        private const string NONE = "(none)";

        private readonly ConditionSettings settings;
        private readonly ComboBox attributeComboBox;
        private readonly CheckedListBox conditionsListBox;

        public ConditionalFormattingForm(IHasConditionalFormatting element)
        {
            // Every edit is written to this settings object at once; the form has no way of its
            // own to discard the changes.
            settings = element.ConditionSettings;
            Text = "Condition for Visible";
            Width = 400;
            Height = 360;
            StartPosition = FormStartPosition.CenterParent;

            attributeComboBox = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            attributeComboBox.Items.Add(NONE);
            var entity = element.FindEnclosingEntity();
            // Attributes come from the entity and all of its generalizations; without an enclosing
            // entity, only the placeholder is offered.
            if (entity != null)
            {
                // Only enumeration and boolean attributes give values to decide on.
                foreach (var attr in entity.GeneralizationsIncludingSelf().SelectMany(e => e.Attributes).OfType<Attr>()
                             .Where(a => a.Type is EnumerationAttributeType || a.Type is BooleanAttributeType))
                    attributeComboBox.Items.Add(attr);
            }
            attributeComboBox.DisplayMember = "Name";
            // The stored attribute is shown only if it resolves to one in the list; otherwise the
            // placeholder is shown and the settings are left as they are.
            var current = IdentifierUtil.Resolve(settings.AttributeId, settings) as Attr;
            attributeComboBox.SelectedItem = current != null && attributeComboBox.Items.Contains(current) ? current : NONE;
            // The handler is attached after the first selection is set, so opening the form never
            // rewrites the settings.
            attributeComboBox.SelectedIndexChanged += (sender, e) => AttributeChanged();

            conditionsListBox = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            // The item index matches the index in settings.Conditions because FillConditions adds
            // items in that order. NewValue is used because ItemCheck fires before the check state
            // changes.
            conditionsListBox.ItemCheck += (sender, e) => settings.Conditions[e.Index].EditableVisible = e.NewValue == CheckState.Checked;
            FillConditions();

            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            AcceptButton = okButton;
            // The Fill list is added first, so it is docked last and takes the space left between
            // the combo box at the top and the button at the bottom.
            Controls.Add(conditionsListBox);
            Controls.Add(attributeComboBox);
            Controls.Add(okButton);
        }

        /// <summary>
        /// Called whenever the selection changes: the settings are updated first and the list is
        /// then rebuilt from the conditions they now hold.
        /// </summary>
        private void AttributeChanged()
        {
            var attr = attributeComboBox.SelectedItem as Attr;
            if (attr == null)
            {
                settings.AttributeId = null;
                settings.ClearConditions();
            }
            else
            {
                settings.AttributeId = attr.Identifier;
                settings.CreateConditions(attr);
            }
            FillConditions();
        }

        private void FillConditions()
        {
            // The list is always rebuilt in full, so its indices never drift from
            // settings.Conditions.
            conditionsListBox.Items.Clear();
            foreach (var condition in settings.Conditions)
                conditionsListBox.Items.Add(condition.AttributeValue, condition.EditableVisible);
        }
    }
}
