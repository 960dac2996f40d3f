/*
 * Builds a notification bar view model for a document; because the result is an Option, it may
 * yield none.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.NotificationBar;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.NotificationBar
{
	[RegisterAll]
	public interface INotificationBarFactory
	{
		Option<NotificationBarViewModel> CreateNotificationBarViewModel(IDocument document);
	}
}
