/*
 * GUI plugin whose Init registers a pair of icons, one System.Drawing image and one Eto image, for
 * several project model types in the ImageRegistry, so those types can be shown with an image.
 */
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.Gui
{
	[Service]
	internal class CoreGuiPlugin : GuiPluginBase
	{
		public override void Init()
		{
			RegisterImages();
		}

		private static void RegisterImages()
		{
			ImageRegistry.Register(typeof(Project), Icons.Project, EtoIcons.Project);
			// Project conversions get the generic object icons.
			ImageRegistry.Register(
				typeof(ProjectConversion),
				Icons.GenericObject,
				EtoIcons.GenericObject
			);
			ImageRegistry.Register(typeof(Module), Icons.Module, EtoIcons.Module);
			ImageRegistry.Register(typeof(Folder), Icons.Folder, EtoIcons.Folder);
			ImageRegistry.Register(typeof(Images.MxImage), Icons.Image, EtoIcons.Image);

			// User roles and module roles share the same User icon pair.
			ImageRegistry.Register(typeof(Security.UserRole), Icons.User, EtoIcons.User);
			ImageRegistry.Register(typeof(Security.ModuleRole), Icons.User, EtoIcons.User);
			ImageRegistry.Register(
				typeof(Microflows.Variable),
				Icons.Parameter,
				EtoIcons.Parameter
			);
		}
	}
}
