/*
 * Shows and hides notifications made of a title, a message, an optional icon and an optional
 * timeout. A second Show overload adds an external link with a title, an address and a subject.
 */
using System;
using System.ComponentModel;
using Eto.Drawing;
using Zenranix.Common;

namespace Zenranix.Modeler.Core.View.Notifications
{
	public enum NotificationExternalLinkSubject
	{
		/// <summary>
		/// Each Description string gives the subject's text form, which can be read through
		/// DescriptionAttribute.
		/// </summary>
		[Description("deployment_failed")]
		DeploymentFailed,
		[Description("deployment_succeeded")]
		DeploymentSucceeded,
		[Description("help_page")]
		HelpPage
	}

	public interface INotificationManager
	{
		void Show([NotNull] string title, [NotNull] string message, [CanBeNull] Image icon, int? timeout = null);
		void Show([NotNull] string title, [NotNull] string message, [CanBeNull] Image icon, [NotNull] string urlTitle, [NotNull] Uri urlAddress, NotificationExternalLinkSubject subject, int? timeout = null);
		void Hide();
	}
}
