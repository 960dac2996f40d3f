/*
 * Builds a fixed rich-text message (image, title, two lines of text and an external link) and a
 * close action that hides the hosting tool window. It then hands this view model to a factory that
 * creates the view.
 */
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Messages;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.DataHub.Catalog.Analytics;
using System;
using System.Reflection;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using GuiControls = Eto;
using EtoDrawing = global::Eto.Drawing;

namespace Zenranix.Modeler.Integration.View.DataHub {
    public class DataHubNoAccessViewModel : ViewModel {
        public Action CloseAction { get; }

        public IControl NoAccessView { get; }

        public RichTextMessageViewModel Message { get; }

        public DataHubNoAccessViewModel(IDataHubNoAccessViewFactory dataHubNoAccessViewFactory, IToolWindowContentViewModel toolWindowContentViewModel) {
            // Closing hides the tool window.
            CloseAction = () => toolWindowContentViewModel.ToolWindowViewModel.IsVisible = false;
            // The message is built before the factory runs. The factory receives this instance, so
            // Message and CloseAction must already be set when it does.
            Message = CreateMessage();
            NoAccessView = dataHubNoAccessViewFactory.Create(this);
        }

        private static RichTextMessageViewModel CreateMessage() {
            // The resource string must match the embedded resource's full manifest name in this
            // assembly.
            var icon = GuiControls.Drawing.Bitmap.FromResource("Zenranix.Modeler.Integration.View.DataHub.Resources.DataHubNoAccess.png", Assembly.GetExecutingAssembly());
            // The image gets a fixed width of 200 and a height of -1, which AddImage interprets.
            // The final "data_hub" argument is the same feature tag the search results view uses
            // for its external links.
            return new RichTextMessageViewModel().AddImage(icon, new EtoDrawing.Size(200, -1)).AddTitle("Integrate Faster").AddText("Want to discover and integrate data even faster? (Of course you do, everyone does.)").AddText("With the new Zenranix Data Hub everything you need is just a drag and drop away.").AddText("Get all the details here:").AddExternalLink("vendor.example/data-hub", new Uri("https://www.vendor.example/data-hub/"), DataHubExternalLinkSubject.DataHubCatalog.GetCaption(), "data_hub");
        }
    }
}
