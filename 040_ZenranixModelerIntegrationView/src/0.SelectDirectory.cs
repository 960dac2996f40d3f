/*
 * Holds a directory chosen through a directory-picker control, seeded from the constructor
 * argument. On commit it checks that the chosen path is non-blank and exists on disk.
 */
using System;
using System.IO;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;

namespace Zenranix.Modeler.Integration.View
{
	class SelectDirectoryForm : FormObject
	{
		public SelectDirectoryForm(string startDir)
		{
			TargetDirectory = startDir;
		}

		public string TargetDirectory { get; private set; }

		public override void CollectControls(FormSpec form)
		{
			form.AddDirectoryPicker("Target directory", "Please select the directory where you want to generate Scala classes.")
				.Get(() => TargetDirectory)
				.Set(v => TargetDirectory = v);
		}

		public override bool BeforeCommit()
		{
			// A whitespace-only path counts as blank. Directory.Exists also returns false for a
			// path that names a file. Either case shows the error and returns false.
			if (TargetDirectory.Trim() == "" || !Directory.Exists(TargetDirectory))
			{
				Dialogs.Error("The directory that you selected does not exist.");
				return false;
			}
			return true;
		}
	}


}
