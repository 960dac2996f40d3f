/*
 * Defines a task that holds an action and runs it when PerformAction is called; caption, image and
 * shortcut keys are kept by the Task base.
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
	public class ActionTask : Task
	{
		private readonly Action action;

		public ActionTask(
			LocalizableString caption,
			[CanBeNull] Image image,
			Keys shortcutKeys,
			Action action)
			: base(caption, image, shortcutKeys)
		{
			this.action = action;
		}

		public void PerformAction()
		{
			action();
		}
	}
}
