/*
 * Shows a fixed message beside the system information icon, with a single Close button that acts
 * as cancel.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.VersionSelector
{
	internal class InformationForm : VersionSelectorBaseForm
	{
		private const int MARGIN = 6;

		public InformationForm(string message)
		{
			Message = message; 
		}

		public string Message { get; }

		protected override string HeaderText
		{
			get { return "Zenranix Version Selector"; }
		}

		public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
		{
			yield return new CancelButton("Close");
		}

		protected override void CollectFormControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			var table = grp.AddTable()
				.Margin(MARGIN * 2);
			
			// Three columns: a 50-wide icon column, a MARGIN-wide spacer, and the message column.
			table.AddColumn(50)
				.AddImage(SystemIcons.Information.ToBitmap().ToEtoImage(), DpiUtil.DpiAware(1f));
			
			table.AddColumn(MARGIN);
			
			table.AddColumn(1, false)
				.AddLabel(Message);
		}
	}
}
