/*
 * A single notification with an image, title, message, link details, optional duration and
 * buttons, identified by a Guid. It can be closed, can start a timer, and raises CloseRequested
 * carrying itself.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Zenranix.Modeler.Core.View.Urls;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Core.View.Notifications
{
	public interface INotificationViewModel
    {
        event Action<INotificationViewModel> CloseRequested;

		Image Image { get; set; }
		LocalizableString Title { get; }
		LocalizableString Message { get; }
		UrlDetails UrlDetails { get; set; }
		int? Duration { get; set; }

		IEnumerable<INotificationButtonViewModel> Buttons { get; set; }

		Guid Id { get; }

		void Close();
		void StartTimer();
	}
}
