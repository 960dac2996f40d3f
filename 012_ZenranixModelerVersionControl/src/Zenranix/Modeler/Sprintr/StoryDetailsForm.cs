/*
 * Shows one story read-only: its title in bold, then status, points and a tall description box,
 * with a single Close button.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Sprintr
{
	public class StoryDetailsForm : DefaultFormSpec
	{
		private readonly Story story;

		public StoryDetailsForm(Story story)
		{
			this.story = story;
		}

		public override string Title
		{
			get { return "Story Details"; }
		}

		public override int Width
		{
			get
			{
				return 640;
			}
		}

		public override int ControlMargin
		{
			get
			{
				return 80;
			}
		}

		public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
		{
			// Close is the only button, so the form has nothing to confirm.
			yield return new CloseButton("Close", true, false, false);
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			grp.AddLabel(this.story.Title).BoldFontStyle();
			// The status shows the enum's caption rather than its raw name; the points show as
			// plain text.
			grp.AddTextBox("Status").Get(() => EnumUtil.GetCaption(this.story.Status));
			grp.AddTextBox("Points").Get(() => this.story.Points.ToString());
			grp.AddMultilineTextBox("Description", 19).Get(() => this.story.Description);
		}
	}
}
