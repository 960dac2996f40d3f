/*
 * Subjects of a notification's external link, each with a snake_case Description string.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Core.View.Notifications
{
	public enum NotificationExternalLinkSubject
	{
		[Description("deployment_failed")]
		DeploymentFailed,

		[Description("deployment_succeeded")]
		DeploymentSucceeded,

		[Description("help_page")]
		HelpPage
	}
}
