/*
 * Turns notification bar factories into view models, and then into Eto controls, for one document.
 * Each factory is asked once per call, and the results are collected into immutable arrays in
 * factory order.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.NotificationBar;
using Eto.Forms;

namespace Zenranix.Modeler.Core.View.NotificationBar
{
    public static class NotificationBarHelper
    {
        public static IReadOnlyList<NotificationBarViewModel> CreateNotificationBarViewModels(IEnumerable<INotificationBarFactory> notificationBarFactories, IDocument document)
        {
            return notificationBarFactories.Select(factory => factory.CreateNotificationBarViewModel(document)).Values().ToImmutableArray();
        }

        public static IReadOnlyList<Control> CreateNotificationBars(IEnumerable<INotificationBarFactory> notificationBarFactories, IDocument document)
        {
            // Builds one NotificationBar control per collected view model. Reusing the first
            // method keeps both methods in agreement on which bars exist.
            return CreateNotificationBarViewModels(notificationBarFactories, document).Select(viewModel => new Controls.NotificationBar.NotificationBar(viewModel)).ToImmutableArray();
        }
    }
}
