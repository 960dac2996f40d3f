/*
 * A popup view model that holds notifications, shows new ones, and looks them up by Guid,
 * returning an Option. It raises an event when its location must be recalculated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Controls.Popups;

namespace Zenranix.Modeler.Core.View.Notifications
{
	interface INotificationStackViewModel : IPopupViewModel, INotifyPropertyChanged
	{
		event Action LocationUpdateRequired;
		IEnumerable<INotificationViewModel> DataStore { get; }
		Option<INotificationViewModel> GetItemById(Guid id);
		void ShowNotification(INotificationViewModel notificationViewModel);
	}
}
