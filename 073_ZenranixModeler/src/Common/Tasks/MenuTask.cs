/*
 * Defines a task with no shortcut that owns its own TaskRegistry, which TaskRegistry.RegisterMenu
 * returns so items can be registered beneath the menu.
 */
using Eto.Drawing;
using Eto.Forms;

using Zenranix.Modeler.Internationalization;

using JetBrains.Annotations;
using Zenranix.Common;

namespace Zenranix.Modeler.Common.Tasks
{
	internal class MenuTask : Task
	{
		public MenuTask(LocalizableString caption, [CanBeNull] Image image)
			: base(caption, image, Keys.None)
		{
			Registry = new TaskRegistry();
		}

		public TaskRegistry Registry { get; }
	}
}
