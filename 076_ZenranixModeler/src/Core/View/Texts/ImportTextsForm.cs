/*
 * Result dialog shown after a text import. It reports how many rows were used and lists the unused
 * rows in a multiline box that is filled only through a getter. Its single button is a default
 * Close button that is not an OK button.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Core.View.Texts
{
	class ImportTextsForm : DefaultFormSpec
	{
		readonly int numberOfUsedLines;
		readonly List<LocalizableString> unusedLines;

		public ImportTextsForm(int numberOfUsedLines, List<LocalizableString> unusedLines)
		{
			this.numberOfUsedLines = numberOfUsedLines;
			this.unusedLines = unusedLines;
		}

		public override LocalizableString Title => "Import Results";

		public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
		{
			yield return new CloseButton(isDefault: true, isAlwaysEnabled: false, isOK: false);
		}

		public override void CollectControls(IGroup form, IUIFrameworkForm uiForm)
		{
			var group = form.AddGroupBox("Import");
			group.AddLabel("Number of successfully imported rows: {0}".i18n(numberOfUsedLines));

			group.AddLabel("The following rows from the file were not used:");
			group.AddMultilineTextBox("Unused lines", minLines: 5).Get(() =>ShowTextList(unusedLines)).ShowLabel(false);
			// The grid already holds the imported texts, but they take effect only once applied.
			group.AddLabel("NOTE: The texts have been imported to the grid but you still need to apply the changes.");
		}

		/// <summary>
		/// Joins the localized values one per line with the platform newline. An empty list shows a
		/// localized "(none)" instead of a blank box.
		/// </summary>
		private static string ShowTextList(List<LocalizableString> list)
		{
			return list.Any()
				? list.Select(x => x.LocalizedValue).Separated(System.Environment.NewLine)
				: "(none)".i18n();
		}
	}
}
