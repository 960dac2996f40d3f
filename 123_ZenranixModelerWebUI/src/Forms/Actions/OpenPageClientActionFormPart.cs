/*
 * Edits an open-page client action. It covers the target page, page overrides per specialization
 * when the action has an entity, and the optional choice to close pages before opening. Entering
 * the form requires a page and asks for one when none is set. Editing specializations runs inside
 * a single undo transaction.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;
using Zenranix.Modeler.WebUI.Util.ClosePage;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
	class OpenPageClientActionFormPart : ClientActionFormPartBase<OpenPageClientAction>
	{
		/// <summary>
		/// Radio choice seeded once from the action's stored count and kept in step with it by the
		/// radio setter.
		/// </summary>
		private NumberOfPagesToCloseOptions numberOfPagesToCloseOption;

		public OpenPageClientActionFormPart(OpenPageClientAction action) : base(action)
		{
			this.numberOfPagesToCloseOption = ClosePageUtil.NumberOfPagesToOption(this.Element.NumberOfPagesToClose);
		}

		public bool CanClosePagesBeforeOpening { get; set; }

		public override void CollectControls(IGroup group)
		{
			PageSettingsUtil.CollectControls(this.Element.PageSettings, group, "Page", true);

			if (this.Element.EntityId != null)
			{
				group.AddTextBoxAndButton("Pages for specialization", "Edit...", () => EditFormBindings(this.Element), true)
					.Get(() => this.Element.FormsForSpecializationsString);
			}
			else
			{
				// With no entity, no specializations apply, so any leftover ones are cleared each
				// time the controls are collected.
				this.Element.JustDo(() => this.Element.ClearSpecializations());
			}

			if (!this.CanClosePagesBeforeOpening)
			{
				return;
			}

			group.AddRadioButtonsEnum<NumberOfPagesToCloseOptions>("Close pages")
				.Get(() => this.numberOfPagesToCloseOption)
				.Set(selectedOption => {
					this.numberOfPagesToCloseOption = selectedOption;
					this.Element.NumberOfPagesToClose = selectedOption.OptionToNumberOfPages();
				});

			if (numberOfPagesToCloseOption != NumberOfPagesToCloseOptions.Multiple)
			{
				return;
			}

			group.AddNumericUpDown("Number of pages", 2, int.MaxValue)
				.Get(() => this.Element.NumberOfPagesToClose)
				.Set(v => this.Element.NumberOfPagesToClose = v);
		}

		public override bool OnEnter()
		{
			PageSettings pageSettings = this.Element.PageSettings;
			if (pageSettings.PageId != null)
			{
				return true;
			}

			// The user is asked to pick a page. A cancelled pick blocks entry and leaves PageId
			// unchanged.
			SelectorResult<Page> result = PageSettingsUtil.SelectPage(pageSettings);
			if (result.HasValue)
			{
				// A pick that yields a null page clears PageId and still allows entry.
				pageSettings.PageId = result.Value?.Identifier;
			}
			return result.HasValue;
		}

		internal static void EditFormBindings(OpenPageClientAction action)
		{
			UndoManager.TransactionDo(action, "edit pages for specializations", () =>
			{
				// Specializations that no longer match the entity are removed before the dialog
				// opens, and the user is told why.
				if (!action.CheckSpecializations())
				{
					action.ClearSpecializations();
					Dialogs.Info("The specializations have been cleared because the entity was changed.");
				}
				using (FormsForSpecializationsForm form = new FormsForSpecializationsForm(action.EntityId.ApplyResolve(action), action))
				{
					// The dialog's OK result is returned to the transaction helper.
					return form.ShowDialog() == System.Windows.Forms.DialogResult.OK;
				}
			});
		}
	}
}
