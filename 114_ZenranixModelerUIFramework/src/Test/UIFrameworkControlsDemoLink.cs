/*
 * Shows three kinds of link: one that runs an action that counts clicks, one that opens a fixed
 * web address, and one that opens a help page named by a string key.
 */
using System;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.UIFramework.Test
{
	public class UIFrameworkControlsDemoLink : IComponentTest
	{
		int LinkClickCount { get; set; } = 0;

		public void CollectControls(IGroup grp)
		{
			var internalLinksGroup = grp.AddGroupBox("Internal links");
			
			internalLinksGroup.AddLink("Links can perform actions", () => { this.LinkClickCount++; });
			// The count is interpolated when this line runs, so the text shows new clicks only
			// after CollectControls runs again.
			internalLinksGroup.AddLabel($"You clicked the link {this.LinkClickCount} times.");
			
			var externalLinksGroup = grp.AddGroupBox("External links");
			externalLinksGroup.AddLink("Links can open a website in your favorite browser", new Uri("https://www.vendor-site.example"));
			externalLinksGroup.AddHelpPageLink("Links can open a help page in your favorite browser", "demo-users");
		}
	}
}
