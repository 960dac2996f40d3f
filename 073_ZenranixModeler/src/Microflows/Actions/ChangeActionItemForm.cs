/*
 * Edits one item of a change action: the user picks a writable attribute or association of the
 * entity, chooses Set, Add or Remove, and types or generates the value expression. The constructor
 * builds an expression context from the item's current member, enables the controls that member
 * allows, then fills the member list. Picking another member clears both member fields, keeps at
 * most one, re-runs the enabling and rebuilds the context so the editor checks against the new
 * member. The item is written only in PressOK, after a member has been chosen.
 */
using System;
using System.Windows.Forms;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.TextEditor;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Microflows.Actions
{
	public partial class ChangeActionItemForm : ModelerForm
	{
		/// <summary>
		/// Item being edited; PressOK is the only place that writes to it.
		/// </summary>
		private ChangeActionItem item;
		/// <summary>
		/// Current member; after a selection change at most one of attr and assoc is non-null, and
		/// PressOK uses whichever is set to decide which id to clear on the item.
		/// </summary>
		private IAttr attr;
		private IAssociation assoc;

		/// <summary>
		/// Shared by the editor's language and the expression wizard; replaced whenever the member
		/// changes.
		/// </summary>
		private IMicroflowExpressionContext context;

		public ChangeActionItemForm(IEntity entity, ChangeActionItem item)
		{ 
			InitializeComponent();

			this.item = item;
			this.attr = item.Attribute;
			this.assoc = item.Association;
			// The last argument is true when the item already refers to an attribute rather than
			// an association.
			this.context = item.GetMicroflowExpressionContext(attr, assoc, item.AttributeId != null);
			this.txtExpression.SetLanguage(new MicroflowExpressionLanguage(this.context));

			// Must run before FillForm, which only checks Add or Remove when that button is
			// enabled: an Add item on a reference-set association keeps Add, but on a plain
			// reference it falls back to Set.
			DisEnableControls();
			FillForm(entity);
		}

		private void FillForm(IEntity entity)
		{
			IAssociation assoc = this.assoc;
			if (entity != null)
			{
				// Binary attributes and attributes whose write capability check fails are skipped,
				// so they never appear in the list.
				foreach (IAttr attr in entity.GetAttributes(true, true, false))
				{
					if (!attr.Capabilities.CanWrite.Successful || attr.Type is BinaryAttributeType)
						continue;
					var member = new ChangeItemMember { Caption = attr.NameAndType, Obj = attr };
					cmbMember.Items.Add(member);
					// Setting SelectedItem raises SelectedIndexChanged, so the member fields,
					// control state and context are rebuilt from the matched entry.
					if (attr.Equals(this.attr))
						cmbMember.SelectedItem = member;
				}
				foreach (IAssociation ass in entity.GetAssociations(true, AssociationDirection.Normal, AllowedAssociationType.All, false))
				{
					// Associations are listed only if writable from this entity's side, with
					// captions built relative to that entity.
					if (!ass.Capabilities.CanWriteFromTheSideOf(entity).Successful)
						continue;
					var member = new ChangeItemMember { Caption = ass.NameAndType(entity), Obj = ass };
					cmbMember.Items.Add(member);
					if (ass.Equals(assoc))
						cmbMember.SelectedItem = member;
				}
			}
			if (item.Type == ChangeActionItemType.Add && rbnAdd.Enabled)
				rbnAdd.Checked = true;
			else if (item.Type == ChangeActionItemType.Remove && rbnRemove.Enabled)
				rbnRemove.Checked = true;
			else
				rbnSet.Checked = true;

			if (this.attr != null && cmbMember.Items.Contains(this.attr))
				cmbMember.SelectedItem = this.attr;
			else if (assoc != null && cmbMember.Items.Contains(assoc))
				cmbMember.SelectedItem = assoc;

			// A null value leaves the editor empty.
			txtExpression.Text = item.Value?.ToString() ?? "";
		}

		private void DisEnableControls()
		{
			// Everything starts disabled, so with no member chosen only the member list, OK and
			// Cancel are usable.
			rbnSet.Enabled = false;
			rbnAdd.Enabled = false;
			rbnRemove.Enabled = false;
			txtExpression.Enabled = false;
			btnGenerate.Enabled = false;
			if (this.attr != null)
			{
				rbnSet.Enabled = true;
				txtExpression.Enabled = true;
				btnGenerate.Enabled = true;
			}
			else if (this.assoc != null)
			{
				rbnSet.Enabled = true;
				txtExpression.Enabled = true;
				btnGenerate.Enabled = true;
				// Add and Remove exist only for a reference-set association; attributes and single
				// references allow Set only.
				if (assoc != null && assoc.Type == AssociationType.ReferenceSet)
				{
					rbnAdd.Enabled = true;
					rbnRemove.Enabled = true;
				}
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			PressOK();
		}

		private void PressOK()
		{
			// OK without a member shows a warning and leaves the dialog open with the item
			// unchanged.
			if (cmbMember.SelectedItem == null)
			{
				Dialogs.Warning("Please select a member first.");
				return;
			}
			// When neither Set nor Add is checked, the item becomes Remove.
			if (rbnSet.Checked)
				item.Type = ChangeActionItemType.Set;
			else if (rbnAdd.Checked)
				item.Type = ChangeActionItemType.Add;
			else
				item.Type = ChangeActionItemType.Remove;

			// The id of the other member kind is cleared so the item points at exactly the chosen
			// member.
			if (attr != null)
			{
				item.Attribute = attr;
				item.AssociationId = null;
			}
			else if (assoc != null)
			{
				item.Association = assoc;
				item.AttributeId = null;
			}

			item.Value = MicroflowExpression.FromString(txtExpression.Text);
			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnGenerate_Click(object sender, EventArgs e)
		{
			// The wizard targets the first expected type of the context, or Unknown when that list
			// is empty; list results are allowed only for a reference-set association.
			ExpressionWizardConfig wizardConfig = new ExpressionWizardConfig(context.ExpectedTypes.Count > 0 ? context.ExpectedTypes[0] : DataType.Unknown);
			wizardConfig.AllowListType = assoc?.Type == AssociationType.ReferenceSet;
			using (ExpressionWizardForm form = new ExpressionWizardForm(context, wizardConfig))
			{
				// The editor text is replaced only when the wizard closes with OK.
				if (form.ShowDialog() == DialogResult.OK)
					txtExpression.Text = (form.Expression).ToString();
			}
		}

		private void ChangeActionItemForm_Shown(object sender, EventArgs e)
		{
			if (cmbMember.SelectedItem != null)
				txtExpression.Focus();
		}

		private void cmbMember_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cmbMember.SelectedItem == null)
				return;

			attr = null;
			assoc = null;

			var member = (ChangeItemMember)cmbMember.SelectedItem;
			// Switching to an attribute or a single reference forces Set if Add or Remove was
			// checked; a reference set keeps the current choice.
			if (member.Obj is Attr)
			{
				attr = (Attr)member.Obj;
				if (rbnRemove.Checked || rbnAdd.Checked)
					rbnSet.Checked = true;
			}
			else if (member.Obj is AbstractAssociation)
			{
				var ass = (AbstractAssociation)member.Obj;
				assoc = ass;
				if (ass.Type == AssociationType.Reference)
				{
					if (rbnRemove.Checked || rbnAdd.Checked)
						rbnSet.Checked = true;
				}
			}

			DisEnableControls();
			// The flag here follows the chosen member, matching the constructor's use of the
			// item's attribute id.
			this.context = item.GetMicroflowExpressionContext(attr, assoc, attr != null);
			this.txtExpression.SetLanguage(new MicroflowExpressionLanguage(this.context));
		}
	}

	/// <summary>
	/// List entry pairing the shown caption (the combo's display member) with the attribute or
	/// association it stands for.
	/// </summary>
	public class ChangeItemMember
	{
		public string Caption { get; set; }
		public object Obj { get; set; }
	}
}
