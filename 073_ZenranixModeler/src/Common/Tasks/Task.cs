/*
 * Base type for every task: caption, image and shortcut keys are fixed at construction, while
 * Weight is settable, and TaskRegistry.RegisterTask sets it to the task's position within its
 * category.
 */
using Eto.Drawing;
using Eto.Forms;
using JetBrains.Annotations;

using Zenranix.Modeler.Internationalization;
using Zenranix.Common;

namespace Zenranix.Modeler.Common.Tasks
{
	public abstract class Task
	{
		/// <summary>
		/// The internal constructor limits subclasses to this assembly.
		/// </summary>
		internal Task(LocalizableString caption, [CanBeNull] Image image, Keys shortcutKeys)
		{
			Caption = caption;
			Image = image;
			ShortcutKeys = shortcutKeys;
		}

		public Image Image { get; }
		public Keys ShortcutKeys { get; }
		public LocalizableString Caption { get; }
		public float Weight { get; set; }
	}
}
