/*
 * Sets every sidebar toggle button in the project to push the content aside and to start closed,
 * overwriting whatever mode and initial state it held before.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SidebarToggleButtons
{
	internal class SidebarToggleConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get
			{
				return "SidebarToggleConversion";
			}
		}

		public override void Convert(IProject project)
		{
			foreach (SidebarToggleButton sidebarToggleButton in project.GetAllStorageObjects<SidebarToggleButton>())
			{
				sidebarToggleButton.Mode = SidebarToggleMode.PushContentAside;
				sidebarToggleButton.InitiallyOpen = false;
			}
		}
	}
}
