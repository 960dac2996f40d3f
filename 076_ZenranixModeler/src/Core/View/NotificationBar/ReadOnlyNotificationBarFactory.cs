/*
 * Supplies a read-only notice bar for a document, with a lock icon and a message worded either for
 * domain models or for other documents.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.NotificationBar;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.NotificationBar
{
    [Service]
    public class ReadOnlyNotificationBarFactory : INotificationBarFactory
    {
        public Zenranix.Modeler.Utility.Option<NotificationBarViewModel> CreateNotificationBarViewModel(IDocument document)
        {
            // A view model is built for every document and only Visible varies: it is true just
            // when the document's module is a system module. If GetModule returns null, the
            // comparison is false and the bar stays hidden.
            return new NotificationBarViewModel
            {
                Icon = EtoIcons.ReadOnlyLock,
                Message = document is DomainModel
                ? "This domain model is read only; you can use its entities and attributes when creating your app."
                : "This document is read only. You can not change it, but you can use it when creating your app.",
                Visible = document.GetModule()?.Type == ModuleType.System
            };
        }
    }
}
