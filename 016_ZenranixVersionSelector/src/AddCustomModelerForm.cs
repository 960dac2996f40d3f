/*
 * Dialog that collects a version string and an executable path for a user-added modeler. Browse
 * fills in the path and takes a version guess from the folder two levels above the file. Both
 * fields are validated before the dialog can be accepted. Afterwards the caller reads the trimmed
 * values from ModelerVersion and ModelerExePath.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.VersionSelector
{
	internal class AddCustomModelerForm : DefaultFormSpec
	{
		private readonly IDialogs dialogs;
		/// <summary>
		/// Versions already in the collection. A typed version that exactly equals any of these is
		/// rejected.
		/// </summary>
		private readonly List<string> existingVersions;
		private string modelerVersion;
		private string modelerExePath;

		public AddCustomModelerForm(IDialogs dialogs, List<string> existingVersions)
		{
			this.dialogs = dialogs;
			this.existingVersions = existingVersions;
			modelerVersion = "";
			modelerExePath = "";
		}

		public override string Title
		{
			get { return "Add Zenranix version"; }
		}

		public override int Width
		{
			get { return 500; }
		}

		public string ModelerVersion
		{
			get{ return modelerVersion.Trim(); }
		}

		public string ModelerExePath
		{
			get{ return modelerExePath.Trim(); }
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			// The executable box has a getter but no setter, so in this class only SelectLocation
			// writes modelerExePath.
			grp.AddTextBoxAndButton("Executable", "Browse...", SelectLocation)
				.Get(() => modelerExePath)
				.Validate(ValidateLocation);

			grp.AddTextBox("Version")
				.Get(() => modelerVersion)
				.Set(v => modelerVersion = v)
				.Validate(ValidateModelerVersion);
		}

		private void SelectLocation()
		{
			var result = dialogs.OpenFile("Choose Zenranix executable", "Executable Files (*.exe)|*.exe");

			if (result == null)
			{
				return;
			}

			modelerExePath = result;

			// Path segments from last to first. For C:\Z\7.1.0\bin\z.exe this gives z.exe, bin,
			// 7.1.0, Z, C:, so index 2 is 7.1.0. With fewer than three segments the version field
			// keeps its previous text.
			var splitted = Enumerable.Reverse(ModelerExePath.Split('\\')).ToList();

			if (splitted.Count() >= 3)
			{
				modelerVersion = splitted[2];
			}
		}

		private Validation ValidateLocation()
		{
			if (!File.Exists(ModelerExePath))
			{
				return Validation.BlockingError("Please select a valid Zenranix executable location.");
			}

			return null;
		}

		private Validation ValidateModelerVersion()
		{
			if (ModelerVersion == "")
			{
				return Validation.BlockingError("Please enter the version of the selected Zenranix executable, e.g. '7.1.0'.");
			}

			if (existingVersions.Contains(ModelerVersion))
			{
				return Validation.BlockingError("This version is already associated with Zenranix executable.");
			}

			return null;
		}
	}
}
