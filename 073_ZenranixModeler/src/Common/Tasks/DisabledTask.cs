/*
 * Defines a task that carries a message instead of an action; TaskRegistry builds one from a
 * failed Result, using its error message as the message.
 */
using Eto.Drawing;
using Eto.Forms;
using JetBrains.Annotations;

using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Common.Tasks
{
	internal class DisabledTask : Task
	{
		public DisabledTask(
			LocalizableString caption,
			[CanBeNull] Image image,
			Keys shortcutKeys,
			LocalizableString message)
			: base(caption, image, shortcutKeys)
		{
			Message = message;
		}

		public LocalizableString Message { get; }
	}
}
