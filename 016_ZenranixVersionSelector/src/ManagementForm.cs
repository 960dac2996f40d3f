/*
 * Grid dialog listing every modeler in the collection in descending version order. Toolbar actions
 * refresh the list, uninstall modelers, and add or remove user-added versions. Each action works
 * on the shared modeler collection, and the grid pulls its rows through GetModelers. The first
 * selected row becomes SelectedItem, which the caller reads after the form closes; cancelling
 * clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Common;
using Zenranix.Common.Util;

namespace Zenranix.VersionSelector
{
	internal class ManagementForm : VersionSelectorBaseForm
	{
		private readonly IDialogs dialogs;
		private readonly IModelerUninstaller modelerUninstaller;
		private readonly IFormFactory formFactory;
		private readonly IModelerCollection modelers;
		private readonly string okCaption;
		private readonly string cancelCaption;
		
		public ManagementForm(IDialogs dialogs, IModelerUninstaller modelerUninstaller, IFormFactory formFactory, IModelerCollection modelers, string okCaption = "OK", string cancelCaption = "Cancel")
		{
			this.dialogs = dialogs;
			this.modelerUninstaller = modelerUninstaller;
			this.formFactory = formFactory;
			this.modelers = modelers;
			this.okCaption = okCaption;
			this.cancelCaption = cancelCaption;
		}

		/// <summary>
		/// Null when nothing is selected or after Cancel.
		/// </summary>
		public IModelerInfo SelectedItem { get; private set; }

		protected override string HeaderText
		{
			get { return "Manage Zenranix versions"; }
		}
		
		public override string OkButtonCaption
		{
			get { return okCaption; }
		}

		private IEnumerable<IModelerInfo> GetModelers()
		{
			return modelers.Modelers.OrderByDescendingAlphaNumeric(i => i.ModelerVersion);
		}

		public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
		{
			yield return new OkButton(okCaption);
			yield return new CancelButton(cancelCaption);
		}

		protected override void CollectFormControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			grp.AddGrid("Grid", GetModelers, config => InitAssociationsGrid(config, uiForm), 400)
				.ShowLabel(false)
				.Focused()
				.Resizable();
		}

		private void InitAssociationsGrid(Zenranix.Modeler.Controls.Grids.IEtoGridConfig<IModelerInfo> config, IUIFrameworkForm uiForm)
		{
			// Multi-select is on for uninstalling, but only the first selected row is kept as
			// SelectedItem.
			config.SelectionChanged += selection => SelectedItem = selection.FirstOrDefault();
			config.MultiSelect = true;
			config.RowsActivated += _ => OnRowsActivated(uiForm);

			config.AddTextColumn("Version", 20, item => item.DisplayVersion);
			config.AddTextColumn("Type", 10, item => item.Type.GetCaption());
			config.AddTextColumn("Executable", 70, item => item.ModelerExePath);
			config.AddToolCustomManyButton("Refresh", RefreshModelers, EtoIcons.Sync)
				.ShortcutKey(Eto.Forms.Keys.F5, "F5");
			config.AddToolSeparator();
			config.AddToolDeleteManyButton(UninstallModelers)
				.Caption("Uninstall");
			config.AddToolSeparator();
			config.AddToolAddButton(AddCustomModeler)
				.Caption("Add custom version")
				.ShortcutKey(Eto.Forms.Keys.None, "");
			config.AddToolRemoveButton(RemoveCustomModeler)
				.Caption("Remove custom version")
				.ShortcutKey(Eto.Forms.Keys.None, "");
		}

		private void OnRowsActivated(IUIFrameworkForm uiForm)
		{
			// Without a selection, activating rows does nothing, so this path never commits with a
			// null SelectedItem.
			if (SelectedItem != null)
			{
				uiForm.Commit();
			}
		}

		private void RefreshModelers(IList<IModelerInfo> items)
		{
			modelers.RefreshModelers();
		}

		public override void OnCancelPressed()
		{
			SelectedItem = null;
		}
		
		private IModelerInfo AddCustomModeler()
		{
			// Every current version is passed so the add dialog rejects duplicates.
			var form = formFactory.CreateAddCustomModelerForm(modelers.Modelers.Select(m => m.ModelerVersion).ToList());
			// When the dialog is cancelled, this returns null and no modeler is added.
			if (!DialogUtils.ShowDialog(form))
			{
				return null;
			}

			var modelerInfo = new CustomModeler(form.ModelerVersion, form.ModelerExePath);
			modelers.AddCustomModeler(modelerInfo);

			return modelerInfo;
		}

		private void RemoveCustomModeler(IModelerInfo item)
		{
			// Only user-added entries can be removed; installed ones are refused with a message.
			var modelerInfo = item as CustomModeler;
			if (modelerInfo == null)
			{
				dialogs.Info($"Cannot remove an installed {item.ProductName}.");
				return;
			}
			
			modelers.RemoveCustomModeler(modelerInfo);
		}

		private void UninstallModelers(IList<IModelerInfo> items)
		{
			// Entries that cannot be uninstalled are listed once in a message and then left out.
			var ignored = items.Where(m => !m.CanUninstall).ToList();
			if (ignored.Any())
			{
				var message = "The following Zenranix versions cannot be uninstalled and will be skipped:" + Environment.NewLine + Environment.NewLine +
				              ignored.Select(m => m.ModelerVersion).NewlineSeparated();

				dialogs.Info(message);
			}

			var toUninstall = items.Except(ignored).ToList();
			if (!toUninstall.Any())
			{
				return;
			}

			var confirmationText = $"You are about to uninstall the following Zenranix versions:{Environment.NewLine}" + 
				$"{Environment.NewLine}" +
				$"{toUninstall.Select(m => m.DisplayVersion).NewlineSeparated()}" +
				$"{Environment.NewLine}" +
				$"{Environment.NewLine}" +
				"Are you sure?";

			// Cancel is the default answer, and any answer other than Uninstall stops here.
			if (dialogs.AskWarning(confirmationText, UninstallAnswer.Cancel) != UninstallAnswer.Uninstall)
			{
				return;
			}

			// Errors are collected per modeler so one failure does not stop the rest. They are all
			// reported together afterwards.
			var errors = new Dictionary<IModelerInfo, Exception>();
			foreach (var modelerInfo in toUninstall)
			{
				try
				{
					modelerUninstaller.Uninstall(modelerInfo);
				}
				catch (Exception e)
				{
					errors.Add(modelerInfo, e);
				}
			}

			if (errors.Any())
			{
				dialogs.Info(
					"Some versions (see details) could not be uninstalled due to an error.", 
					errors.Select(item => item.Key.DisplayVersion + ": " + item.Value).Separated("\r\n\r\n"));
			}

			// The collection is refreshed even after failures, so the grid reflects whatever was
			// uninstalled.
			modelers.RefreshModelers();
		}

		/// <summary>
		/// Answers for the uninstall confirmation; Cancel is passed as the default.
		/// </summary>
		private enum UninstallAnswer
		{
			Uninstall,
			Cancel,
		}
	}
}
