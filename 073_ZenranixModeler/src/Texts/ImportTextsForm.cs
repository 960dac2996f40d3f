/*
 * Shows a read-only dialog that sums up a text import: how many rows were used and which file
 * lines were not. The constructor stores both values. Show opens a dialog with no OK button and a
 * Close caption. CollectControls, overriding FormObject, adds labels and a multiline box whose
 * text comes from a lambda over ShowTextList.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Texts
{
	public class ImportTextsForm : FormObject
	{
		private readonly int numberOfUsedLines;
		private readonly List<string> unusedLines;

		public ImportTextsForm(int numberOfUsedLines, List<string> unusedLines)
		{
			this.numberOfUsedLines = numberOfUsedLines;
			this.unusedLines = unusedLines;
		}

		public void Show()
		{
			PropertiesFormConfig config = new PropertiesFormConfig
			{
				ShowOKButton = false,
				CancelCaption = "Close"
			};
			new FormSpecFromFormObjectAndConfig(this, "Import Results", config, 640).ShowDialog();
		}

		public override void CollectControls(FormSpec form)
		{
			var importGroup = form.AddGroupBox("Import");
			
			importGroup.AddLabel("Number of successfully imported rows: " + numberOfUsedLines);

			importGroup.AddLabel("The following rows from the file were not used:");
			importGroup.AddMultilineTextBox("Unused lines", 5).Get(() => ShowTextList(unusedLines)).ShowLabel(false);

			importGroup.AddLabel("NOTE: The texts have been imported to the grid but you still need to apply the changes.");
		}

		private static string ShowTextList(List<string> list)
		{
			// An empty list shows "(none)" rather than a blank box. Otherwise the lines are joined
			// with the platform newline.
			if (!list.Any())
				return "(none)";

			return list.Separated(System.Environment.NewLine);
		}
	}
}
