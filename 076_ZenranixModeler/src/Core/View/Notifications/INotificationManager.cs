/*
 * Shows notifications built from a title, a message and an optional icon, with optional link,
 * buttons or analytics data, and closes them by id. Every Show overload returns a Guid, the same
 * type that Close takes, so a caller keeps it to close that notification.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Core.View.Urls;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Core.View.Notifications
{
	public interface INotificationManager
	{
		bool CanShowNotificationsImmediately { get; }

		/// <summary>
		/// The timeout is nullable and defaults to null when it is omitted.
		/// </summary>
		Guid Show(LocalizableString title, LocalizableString message, [CanBeNull] Image icon, int? timeout = null);
		/// <summary>
		/// Overloads that take a link mark its Uri as NotNull; a subject or analytics data is
		/// passed along with it.
		/// </summary>
		Guid Show(LocalizableString title, LocalizableString message, [CanBeNull] Image icon, LocalizableString urlTitle, [NotNull] Uri urlAddress, NotificationExternalLinkSubject subject, int? timeout = null);
		Guid Show(LocalizableString title, LocalizableString message, [CanBeNull] Image icon, IEnumerable<INotificationButtonViewModel> buttons, int? timeout = null);
		Guid Show(LocalizableString title, LocalizableString message, [CanBeNull] Image icon, LocalizableString urlTitle, [NotNull] Uri urlAddress, AnalyticsMetaData analyticsMetaData, IEnumerable<INotificationButtonViewModel> buttons, int? timeout = null);
		Guid Show(LocalizableString title, LocalizableString message, [CanBeNull] Image icon, LocalizableString urlTitle, [NotNull] Uri urlAddress, NotificationExternalLinkSubject subject, IEnumerable<INotificationButtonViewModel> buttons, int? timeout = null);
        
		void Close(Guid notificationId);
	}
}
