/*
 * Defines an action task that also carries a check mark state, fixed at construction; TaskRegistry
 * creates one for toggle registrations.
 */
using System;

using Eto.Drawing;
using Eto.Forms;
using JetBrains.Annotations;

using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Common.Tasks
{
	public class ToggleActionTask : ActionTask
	{
		public ToggleActionTask(
			LocalizableString caption,
			[CanBeNull] Image image,
			Keys shortcutKeys,
			Action action,
			bool checkMark) : base(caption, image, shortcutKeys, action)
		{
			CheckMark = checkMark;
		}

		public bool CheckMark { get; }
	}
}
