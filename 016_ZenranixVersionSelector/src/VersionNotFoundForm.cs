/*
 * Dialog shown when the project's version matches no known modeler. It explains the miss, links to
 * a download page, and lets the user pick another modeler or open the management form. The choice
 * lives in ModelerInfo, which starts as the highest version in descending alphanumeric order, is
 * bound two-way to the combo box, and is cleared on Exit, so ModelerVersion is empty when the user
 * backs out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.VersionSelector
{
	/// <summary>
	/// Dialog shown when no known Zenranix version matches the project's version; lets the user
	/// pick another version, manage versions, or exit.
	/// </summary>
	internal class VersionNotFoundForm : VersionSelectorBaseForm
	{
		private readonly IDialogs dialogs;
		private readonly IProductNameProvider productNameProvider;
		private readonly IFormFactory formFactory;
		private readonly IModelerCollection modelers;
		private readonly string projectFilePath;
		private readonly string projectVersion;
		private readonly string displayVersion;
		private readonly string displayVersionWithBuildNumber;

		public VersionNotFoundForm(IDialogs dialogs, IProductNameProvider productNameProvider, IFormFactory formFactory, IModelerCollection modelers, string projectFilePath, string projectVersion)
		{
			this.dialogs = dialogs;
			this.productNameProvider = productNameProvider;
			this.formFactory = formFactory;
			this.modelers = modelers;
			this.projectFilePath = projectFilePath;
			this.projectVersion = projectVersion;

			// Both display strings come from the project's version and are computed once for the
			// labels, the text box and the product name lookup.
			displayVersion = VersionUtil.GetDisplayVersion(projectVersion, new Version(0, 0, 0, 0));
			displayVersionWithBuildNumber = VersionUtil.GetDisplayVersionWithBuildNumber(projectVersion, new Version(0, 0, 0, 0));
			ModelerInfo = OrderedModelers.FirstOrDefault();
		}

		protected override string HeaderText { get { return "Version Not Found"; } }

		/// <summary>
		/// Only the dialog reads this property; callers learn the outcome through ModelerVersion.
		/// </summary>
		internal IModelerInfo ModelerInfo { private get; set; }

		public string ModelerVersion { get { return ModelerInfo?.ModelerVersion ?? ""; } }

		/// <summary>
		/// Evaluated again on each read, so it reflects any refresh of the collection made while
		/// the dialog is open.
		/// </summary>
		private IEnumerable<IModelerInfo> OrderedModelers { get { return modelers.Modelers.OrderByDescendingAlphaNumeric(m => m.ModelerVersion); } }

		#region Form behaviour

		public override string OkButtonCaption { get { return "Open with selected Zenranix version"; } }

		public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
		{
			var okButton = new OkButton("Open with selected Zenranix version") { Width = 230 };
			yield return okButton;
			yield return new CancelButton("Exit");
		}

		protected override void CollectFormControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			var productName = productNameProvider.GetProductNameByVersion(displayVersion);

			grp.AddLabel(string.Format("The project that you are trying to open was created with {0} {1} which could not be found.", productName, displayVersion));
			grp.AddLink($"{"Download"} {productName} {displayVersion} {"from the App Store"}", GetAppStoreUrl(), uiForm.Cancel).Margin(24, 6, 24, 6);

			grp.AddHorizontalDivider();
			grp.AddLabel("Select Zenranix version").BoldFontStyle(true).Margin(24, 6, 24, 6);
			grp.AddLabel("If you want to open the project with another Zenranix version, select it from the list below.");

			var table = grp.AddTable().Margin(0, 6, 24, 6);
			// Entries show the version with build number, and the selection writes straight into
			// ModelerInfo.
			table.AddColumn(50).AddComboBox("Zenranix version", OrderedModelers, modelerInfo => modelerInfo.DisplayVersionWithBuildNumber).Get(() => ModelerInfo).Set(v => ModelerInfo = v).Focused(true);
			table.AddColumn(6, true);
			table.AddColumn(200, true).AddButton("Manage installed Zenranix versions", ManageVersions);

			grp.AddHorizontalDivider();
			grp.AddLabel("Project details").BoldFontStyle(true).Margin(24, 6, 24, 6);

			grp.AddTextBox("Location").Get(() => projectFilePath);
			grp.AddTextBox("Version").Get(() => displayVersionWithBuildNumber);
		}

		public override bool OnOKPressed()
		{
			// Keeps the dialog open with a hint when nothing is selected, for example when no
			// modelers are known.
			if (String.IsNullOrEmpty(ModelerVersion))
			{
				dialogs.Info("Please select Zenranix version to open the project with.");
				return false;
			}
			return true;
		}

		public override void OnCancelPressed()
		{
			ModelerInfo = null;
		}

		#endregion

		private void ManageVersions()
		{
			var form = formFactory.CreateManagementForm(modelers, "OK", "Cancel");
			if (!DialogUtils.ShowDialog(form))
				return;
			// The selected object is matched by reference in the current list. If the management
			// form rebuilt the list and that object is gone, ModelerInfo becomes null.
			var selectedModelerInfo = form.SelectedItem;
			if (selectedModelerInfo != null)
				ModelerInfo = modelers.Modelers.FirstOrDefault(m => m == selectedModelerInfo);
		}

		private Uri GetAppStoreUrl()
		{
			var url = "https://appstore.example/link/modeler";
			Version parsedVersion;
			// Version.TryParse accepts two to four numeric parts. So "7.17.2" is appended to the
			// base address, while "9.0.0-DEV" leaves the address as it is.
			if (Version.TryParse(projectVersion, out parsedVersion))
				url = url + "/" + projectVersion;
			return new Uri(url);
		}
	}
}
