/*
 * Edits one ValidationRule of an entity: its attribute, its error message and one rule kind
 * (required, unique, equals, range, regular expression or maximum length). On Shown the form fills
 * four attribute combo boxes from the entity and sets the controls from the rule's current
 * RuleInfo. On OK it validates, then writes straight into the passed rule, replacing RuleInfo with
 * a new info object built from the controls. DisenableControls is rerun from the CheckedChanged
 * handlers so that only the inputs of the chosen kind stay enabled. When the entity is not both
 * persistable and editable, the form is read-only: both group boxes are disabled, OK is hidden and
 * Cancel reads Close.
 */
using System;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Privileges;
using Zenranix.Modeler.RegularExpressions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    public partial class ValidationRuleEditor : ModelerForm
    {
        /// <summary>
        /// The rule's container, which supplies the attribute list and decides whether editing is
        /// allowed.
        /// </summary>
        private readonly IEntity entity;
        private readonly ValidationRule rule;
        /// <summary>
        /// Fixed at construction; true only when the entity is both Persistable and Editable.
        /// </summary>
        private readonly bool editable;

        public ValidationRuleEditor(ValidationRule rule)
        {
            entity = rule.Container;
            this.rule = rule;
            this.editable = entity.Persistable && entity.Editable;
            InitializeComponent();

            if (!editable)
            {
                btnOk.Visible = false;
                btnCancel.Text = "Close";
            }

            // Runs after InitializeComponent, because it reads control fields that are null until
            // then.
            DisenableControls();
        }

        /// <summary>
        /// Derives each input's Enabled state from the checked radios and checkboxes. For example,
        /// with Range and chkSmaller checked and rbnRangeMaxAttribute selected, cmbRangeMaxAttr is
        /// enabled and txtRangeMaxValue is disabled; with chkGreater unchecked, all min inputs are
        /// disabled.
        /// </summary>
        private void DisenableControls()
        {
            // A disabled group box also disables its child controls, so in read-only mode the
            // per-control flags below have no visible effect.
            groupBox1.Enabled = editable;
            groupBox2.Enabled = editable;

            rbnEqualsAttribute.Enabled = rbnEquals.Checked;
            rbnEqualsValue.Enabled = rbnEquals.Checked;
            cmbEqualsAttr.Enabled = rbnEquals.Checked && rbnEqualsAttribute.Checked;
            txtEqualsValue.Enabled = rbnEquals.Checked && rbnEqualsValue.Checked;

            txtMaxLength.Enabled = rbnMaxLength.Checked;

            btnSelectRegEx.Enabled = rbnRegularExpression.Checked;

            chkSmaller.Enabled = rbnRange.Checked;
            rbnRangeMaxValue.Enabled = rbnRange.Checked && chkSmaller.Checked;
            txtRangeMaxValue.Enabled = rbnRange.Checked && chkSmaller.Checked && rbnRangeMaxValue.Checked;
            rbnRangeMaxAttribute.Enabled = rbnRange.Checked && chkSmaller.Checked;
            cmbRangeMaxAttr.Enabled = rbnRange.Checked && chkSmaller.Checked && rbnRangeMaxAttribute.Checked;

            chkGreater.Enabled = rbnRange.Checked;
            rbnRangeMinValue.Enabled = rbnRange.Checked && chkGreater.Checked;
            txtRangeMinValue.Enabled = rbnRange.Checked && chkGreater.Checked && rbnRangeMinValue.Checked;
            rbnRangeMinAttribute.Enabled = rbnRange.Checked && chkGreater.Checked;
            cmbRangeMinAttr.Enabled = rbnRange.Checked && chkGreater.Checked && rbnRangeMinAttribute.Checked;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Leaves a read-only rule unchanged even if this handler runs.
            if (!editable)
                return;

            if (!ValidateInput())
                return;

            // ValidateInput has already ensured that SelectedItem is not null.
            this.rule.AttributeId = ((Attr) cmbMembers.SelectedItem).Identifier;
            rule.ErrorMessage = txtMessage.Text;

            // All rule-kind radios sit in panel1 and so exclude one another; Shown checks
            // rbnRequired first, which leaves exactly one of these branches to assign RuleInfo.
            if (rbnRequired.Checked)
            {
                rule.RuleInfo = new RequiredRuleInfo(rule);
            }

            if (rbnUnique.Checked)
            {
                rule.RuleInfo = new UniqueRuleInfo(rule);
            }

            if (rbnEquals.Checked)
            {
                EqualsToRuleInfo ruleInfo = new EqualsToRuleInfo(rule);
                // Both the literal value and the attribute are stored whatever UseValue says, so
                // the unused input is kept as well.
                ruleInfo.UseValue = rbnEqualsValue.Checked;
                ruleInfo.EqualsToValue = txtEqualsValue.Text;

                if (cmbEqualsAttr.SelectedItem != null)
                    ruleInfo.EqualsToAttribute = (Attr) cmbEqualsAttr.SelectedItem;

                rule.RuleInfo = ruleInfo;
            }

            if (rbnMaxLength.Checked)
            {
                MaxLengthRuleInfo ruleInfo = new MaxLengthRuleInfo(rule);
                // Starts at 0 so that unparsable text keeps 0. For example, "" or "abc" throws
                // FormatException and "99999999999" throws OverflowException, and each is stored
                // as 0.
                ruleInfo.MaxLength = 0;

                try
                {
                    ruleInfo.MaxLength = int.Parse(txtMaxLength.Text);
                }
                catch (FormatException)
                {
                }
                catch (OverflowException)
                {
                }

                rule.RuleInfo = ruleInfo;
            }

            if (rbnRange.Checked)
            {
                RangeRuleInfo ruleInfo = new RangeRuleInfo(rule);
                ruleInfo.UseMaxValue = rbnRangeMaxValue.Checked;
                ruleInfo.UseMinValue = rbnRangeMinValue.Checked;
                ruleInfo.MaxValue = txtRangeMaxValue.Text;
                ruleInfo.MinValue = txtRangeMinValue.Text;
                if (cmbRangeMinAttr.SelectedItem != null)
                    ruleInfo.MinAttributeId = ((Attr) cmbRangeMinAttr.SelectedItem).Identifier;

                if (cmbRangeMaxAttr.SelectedItem != null)
                    ruleInfo.MaxAttributeId = ((Attr) cmbRangeMaxAttr.SelectedItem).Identifier;

                // Both boxes give the combined range and only chkSmaller gives
                // SmallerThanOrEqualTo. Only chkGreater, or neither box, falls through to
                // GreaterThanOrEqualTo.
                if (chkSmaller.Checked && chkGreater.Checked)
                    ruleInfo.TypeOfRange = RangeType.GreaterThanOrEqualTo_SmallerThanOrEqualTo;
                else if (chkSmaller.Checked)
                    ruleInfo.TypeOfRange = RangeType.SmallerThanOrEqualTo;
                else
                    ruleInfo.TypeOfRange = RangeType.GreaterThanOrEqualTo;

                rule.RuleInfo = ruleInfo;
            }

            if (rbnRegularExpression.Checked)
            {
                RegExRuleInfo ruleInfo = new RegExRuleInfo(rule);
                // txtRegEx holds the identifier's string form, set by Shown or by
                // btnSelectRegEx_Click; ValidateInput rejects it if empty.
                ruleInfo.RegularExpressionId = NamedDocumentIdentifier<RegularExpressionIdentifier, RegularExpression>.FromString(txtRegEx.Text);
                rule.RuleInfo = ruleInfo;
            }

            // The form closes with OK only after the rule has been written; a failed validation
            // returns earlier and keeps the dialog open.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Checks only two things: an attribute must be selected, and a regular-expression rule
        /// must have an expression. Range values and the maximum-length text are not checked here.
        /// </summary>
        private bool ValidateInput()
        {
            if (cmbMembers.SelectedItem == null)
            {
                Dialogs.Error("Please select an attribute.");
                return false;
            }

            if (rbnRegularExpression.Checked && txtRegEx.Text == "")
            {
                Dialogs.Error("Please select a regular expression.");
                return false;
            }

            return true;
        }

        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            DisenableControls();
        }

        private void ValidationRuleEditor_Shown(object sender, EventArgs e)
        {
            txtMessage.Text = rule.ErrorMessage;

            // The same attribute list goes into all four combo boxes, so Equals and Range can
            // refer to any of these attributes.
            foreach (IAttr attr in entity.GetAttributes(true,true,false))
            {
                cmbMembers.Items.Add(attr);
                cmbEqualsAttr.Items.Add(attr);
                cmbRangeMinAttr.Items.Add(attr);
                cmbRangeMaxAttr.Items.Add(attr);
            }

            cmbMembers.SelectedItem = IdentifierUtil.Resolve(rule.AttributeId, rule);

            // These defaults come first, so a rule whose RuleInfo matches none of the types below
            // shows as Required with both Range ends and Equals set to Value. The type checks
            // below override them.
            rbnRequired.Checked = true;
            rbnRangeMinValue.Checked = true;
            rbnRangeMaxValue.Checked = true;
            rbnEqualsValue.Checked = true;

            if (rule.RuleInfo is RequiredRuleInfo)
            {
                rbnRequired.Checked = true;
            }

            if (rule.RuleInfo is UniqueRuleInfo)
            {
                rbnUnique.Checked = true;
            }

            if (rule.RuleInfo is RangeRuleInfo)
            {
                rbnRange.Checked = true;
                RangeRuleInfo ruleInfo = (RangeRuleInfo) rule.RuleInfo;
                // Each Value/Attribute pair shares a panel, so setting both of them keeps the pair
                // consistent either way.
                rbnRangeMinValue.Checked = ruleInfo.UseMinValue;
                rbnRangeMaxValue.Checked = ruleInfo.UseMaxValue;
                rbnRangeMinAttribute.Checked = !ruleInfo.UseMinValue;
                rbnRangeMaxAttribute.Checked = !ruleInfo.UseMaxValue;
                txtRangeMinValue.Text = ruleInfo.MinValue;
                txtRangeMaxValue.Text = ruleInfo.MaxValue;
                // Reverses the checkbox-to-RangeType mapping used in btnOk_Click.
                if (ruleInfo.TypeOfRange == RangeType.GreaterThanOrEqualTo)
                    chkGreater.Checked = true;
                if (ruleInfo.TypeOfRange == RangeType.SmallerThanOrEqualTo)
                    chkSmaller.Checked = true;
                if (ruleInfo.TypeOfRange == RangeType.GreaterThanOrEqualTo_SmallerThanOrEqualTo)
                    chkSmaller.Checked = chkGreater.Checked = true;
                // Combo selections are set only when an identifier is stored; otherwise the combo
                // stays unselected.
                if (ruleInfo.MinAttributeId != null)
                    cmbRangeMinAttr.SelectedItem = ruleInfo.MinAttribute;
                if (ruleInfo.MaxAttributeId != null)
                    cmbRangeMaxAttr.SelectedItem = ruleInfo.MaxAttribute;
            }

            if (rule.RuleInfo is EqualsToRuleInfo)
            {
                rbnEquals.Checked = true;
                EqualsToRuleInfo ruleInfo = (EqualsToRuleInfo) rule.RuleInfo;
                rbnEqualsValue.Checked = ruleInfo.UseValue;
                rbnEqualsAttribute.Checked = !ruleInfo.UseValue;
                txtEqualsValue.Text = ruleInfo.EqualsToValue;
                if (ruleInfo.EqualsToAttributeId != null)
                    cmbEqualsAttr.SelectedItem = ruleInfo.EqualsToAttribute;
            }

            if (rule.RuleInfo is RegExRuleInfo)
            {
                rbnRegularExpression.Checked = true;
                // Concatenating with "" turns the identifier into the text that FromString parses
                // back, and turns null into "".
                txtRegEx.Text = "" + ((RegExRuleInfo) rule.RuleInfo).RegularExpressionId;
            }

            if (rule.RuleInfo is MaxLengthRuleInfo)
            {
                rbnMaxLength.Checked = true;
                txtMaxLength.Text = ((MaxLengthRuleInfo) rule.RuleInfo).MaxLength.ToString();
            }

            // Setting Checked to a value it already has raises no CheckedChanged, so this call
            // makes the enabled states match the loaded rule.
            DisenableControls();
        }

        private void chkGreater_CheckedChanged(object sender, EventArgs e)
        {
            DisenableControls();
        }

        private void chkSmaller_CheckedChanged(object sender, EventArgs e)
        {
            DisenableControls();
        }

        private void btnSelectRegEx_Click(object sender, EventArgs e)
        {
            // Resolves the current text so the selector can start from the chosen expression. If
            // the selector returns no value, the text is kept. A null value clears it, and any
            // other value stores that identifier's string form.
            RegularExpression current = IdentifierUtil.Resolve(NamedDocumentIdentifier<RegularExpressionIdentifier, RegularExpression>.FromString(txtRegEx.Text), rule);
            var selected = CommonSelectors.SelectDocument(rule, current, true);
            if (selected.HasValue)
                txtRegEx.Text = selected.Value == null ? "" : selected.Value.Identifier + "";
        }
    }
}
