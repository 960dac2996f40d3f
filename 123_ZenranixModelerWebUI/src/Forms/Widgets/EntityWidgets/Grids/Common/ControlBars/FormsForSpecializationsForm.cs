/*
 * Shows a dialog that maps specializations of an entity to their own page settings, listed in a
 * grid. The two public constructors adapt either an OpenPageClientAction or a GridEditButton into
 * three delegates (read, add, remove). The private constructor stores these, so the grid's new,
 * edit and delete buttons work the same for either owner. Adding offers only specializations not
 * yet mapped. Editing opens a page settings dialog inside a transaction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.EditButtons;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars
{
	public class FormsForSpecializationsForm : ModelerForm
	{
		private readonly IIconManager iconManager;
		private readonly IDocumentObject owner;
		/// <summary>
		/// Invoked again on each use rather than read once, so the grid and GetNodes both see the
		/// owner's current list after adds and removes.
		/// </summary>
		private readonly Func<IEnumerable<FormForSpecialization>> getPagesForSpecializations;
		private readonly Action<FormForSpecialization> addPageForSpecialization;
		private readonly Action<FormForSpecialization> removePageForSpecialization;
		private readonly IEntity entity;

		public FormsForSpecializationsForm(IEntity entity, OpenPageClientAction targetAction)
			: this(entity, targetAction, () => targetAction.PagesForSpecializations, targetAction.AddFormForSpecialization, targetAction.RemoveFormForSpecialization)
		{
		}

		/// <summary>
		/// The older grid edit button keeps its pages for specializations itself.
		/// </summary>
		public FormsForSpecializationsForm(IEntity entity, GridEditButton editButton)
			: this(entity, editButton, () => editButton.PagesForSpecializations, editButton.AddFormForSpecialization, editButton.RemoveFormForSpecialization)
		{
		}

		private FormsForSpecializationsForm(IEntity entity, IDocumentObject owner, Func<IEnumerable<FormForSpecialization>> getPagesForSpecializations,
			Action<FormForSpecialization> addPageForSpecialization, Action<FormForSpecialization> removePageForSpecialization)
		{
			this.owner = owner;
			this.getPagesForSpecializations = getPagesForSpecializations;
			this.addPageForSpecialization = addPageForSpecialization;
			this.removePageForSpecialization = removePageForSpecialization;
			this.entity = entity;
			this.InitializeComponent();
			// Set after InitializeComponent so it replaces the designer's placeholder title.
			this.Text = "Pages For Specializations of " + entity.Identifier;

			// The grid reads its rows through the delegate, and InitGrid sets up its toolbar and
			// columns.
			this.grdFormBindings.Init<FormForSpecialization>(() => this.getPagesForSpecializations(), this.InitGrid);
			this.iconManager = DIContainer.ServiceLocator.Resolve<IIconManager>();
		}

		private void InitGrid(IGridConfig<FormForSpecialization> config)
		{
			config.AddToolNewButton(this.AddFormBinding);
			config.AddToolEditButton(EditFormBinding);
			config.AddToolDeleteButton(this.DeleteFormBinding);
			config.AddTextColumn("Specialization", 45, f => f.EntityId + "");
			config.AddTextColumn("Page", 45, f => f.PageSettings.PageId + "");
			// Shows the override title only when OverrideFormTitle is set, otherwise "(default)".
			config.AddTextColumn("Popup title", 45, f => f.PageSettings.OverrideFormTitle ? f.PageSettings.FormTitle.CurrentText : "(default)");
		}

		/// <summary>
		/// Returns null when the user cancels the entity selector; in that case nothing is added to
		/// the owner.
		/// </summary>
		private FormForSpecialization AddFormBinding()
		{
			FormForSpecialization formBinding = null;
			SelectorResult<IEntity> entityResult = CommonSelectors.Select<IEntity>("Select Entity", GetNodes());
			if (entityResult.HasValue)
			{
				formBinding = new FormForSpecialization(this.owner, entityResult.Value.Identifier);
				this.addPageForSpecialization(formBinding);
			}

			return formBinding;
		}

		/// <summary>
		/// Offers the entity's specializations minus the entity itself and any already mapped; for
		/// entity A with specializations B and C where B is mapped, only C is offered.
		/// </summary>
		private List<Node> GetNodes()
		{
			var specializations = this.entity.SortedSpecializationsIncludingSelf();
			specializations.Remove(this.entity);
			var allEntityIds = getPagesForSpecializations().Select(x => x.EntityId).ToSet();
			specializations.RemoveAll(e => allEntityIds.Contains(e.Identifier));
			return specializations.ConvertAll(m => new Node(m, m.Identifier + "",
				iconManager.GetLegacyIcon(m),
				false, true, null, false,
				iconManager.GetIcon(m), null));
		}

		private static void EditFormBinding(FormForSpecialization formBinding)
		{
			// The tripled braces put literal braces around the entity, so entity X gives '{X}'.
			string title = string.Format("Edit Page For Specialization '{{{0}}}'", formBinding.Entity);
			// The PageSettingsForm edits the binding's own PageSettings within a transaction on
			// the binding.
			FormSpecUtil.ShowDialogInTransaction(new PageSettingsForm(formBinding.PageSettings), formBinding,
				"edit page for specialization", title, "", 640);
		}

		private void DeleteFormBinding(FormForSpecialization formBinding)
		{
			this.removePageForSpecialization(formBinding);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// components is only created by designer code, so it may be null here.
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private Zenranix.Modeler.Utility.Grids.Grid grdFormBindings;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private IContainer components = null;

		private void InitializeComponent()
		{
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grdFormBindings = new Zenranix.Modeler.Utility.Grids.Grid();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(462, 256);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(543, 256);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// grdFormBindings
			// 
			this.grdFormBindings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.grdFormBindings.Location = new System.Drawing.Point(6, 6);
			this.grdFormBindings.Name = "grdFormBindings";
			this.grdFormBindings.Size = new System.Drawing.Size(612, 244);
			this.grdFormBindings.TabIndex = 0;
			// 
			// FormsForSpecializationsForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(624, 285);
			this.Controls.Add(this.grdFormBindings);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Name = "FormsForSpecializationsForm";
			this.Text = "Title is set in constructor";
			this.ResumeLayout(false);

		}
	}
}
