/*
 * A form that lets a user build a test notification and show it through INotificationManager.
 * CollectControls binds each input control to a private field through getter and setter lambdas.
 * The Show button runs ShowAsync without awaiting it. ShowAsync copies the fields, waits the
 * optional delay, then hands the copies to the static ShowStatic, which validates them, builds the
 * image, link and buttons, and calls one of two Show overloads.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Controls.UrlOpeners;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Threading;
using static Zenranix.Modeler.Internationalization.Localizations;
using Uri = System.Uri;
using File = System.IO.File;
using Bitmap = Eto.Drawing.Bitmap;
using Zenranix.Common;

namespace Zenranix.Modeler.Core.View.Notifications
{
    public class NotificationDemoDialog : DefaultFormSpec
    {
        private readonly INotificationManager notificationManager;
        private readonly IDialogs dialogs;
        private readonly IUrlOpener urlOpener;
        private string externalImagePath;
        private bool hideByTimeout;
        /// <summary>
        /// These two fields start at false and 0. The fields below have non-empty defaults, so the
        /// form opens ready to show a linked notification with buttons.
        /// </summary>
        private int delay;

        private string title = "Demo Notification";
        private string message = "This is a test notification message";
        private bool showLink = true;
        private string urlAddress = "https://landing-page.example";
        private string urlTitle = "Zenranix landing page";
        private bool showButtons = true;
        private int duration = 5;
        private ImageSource imageSource = ImageSource.Default;

        public override LocalizableString Title => (LocalizableString) "Notification Popup Demo";
        public override LocalizableString CancelButtonCaption => (LocalizableString) "Close";

        public NotificationDemoDialog(INotificationManager notificationManager, IDialogs dialogs, IUrlOpener urlOpener)
        {
            this.notificationManager = notificationManager;
            this.dialogs = dialogs;
            this.urlOpener = urlOpener;
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddTextBox(NotI18n("Title"))
               .Get(() => title)
               .Set(e => title = e);
            
            grp.AddMultilineTextBox(NotI18n("Message"))
               .Get(() => message)
               .Set(e => message = e);

            grp.AddRadioButtonsBool(NotI18n("Show link"))
               .Get(() => showLink)
               .Set(e => showLink = e);

            // Editable receives the value showLink has when CollectControls runs, not a live
            // binding to the field.
            grp.AddTextBox(NotI18n("URL"))
               .Get(() => urlAddress)
               .Set(e => urlAddress = e)
               .Editable(showLink);
            
            grp.AddTextBox(NotI18n("URL title"))
               .Get(() => urlTitle)
               .Set(e => urlTitle = e)
               .Editable(showLink);
            
            // The getter reads false whenever showLink is false, but the setter stores the raw
            // choice. Turning the link back on therefore restores the earlier choice.
            grp.AddRadioButtonsBool(NotI18n("Show buttons"))
               .Get(() => showButtons && showLink)
               .Set(v => showButtons = v)
               .Editable(showLink);
            
            grp.AddCheckBox(NotI18n("Hide by timeout"))
               .Get(() => hideByTimeout)
               .Set(v => hideByTimeout = v)
               .IndentControlMargin();
            
            grp.AddNumericUpDown(NotI18n("Duration (s.)"), 0, 60, 1)
               .Get(() => duration)
               .Set(e => duration = e)
               .Editable(hideByTimeout);
            
            grp.AddRadioButtonsEnum<ImageSource>(NotI18n("Image"))
               .Get(() => imageSource)
               .Set(e => imageSource = e);

            // There is no setter, so externalImagePath changes only through ShowOpenFileDialog.
            // The enable flag is computed from imageSource when the controls are built.
            grp.AddTextBoxAndButton(NotI18n("Image source"), NotI18n("Select..."), ShowOpenFileDialog, imageSource == ImageSource.Custom, false)
                .Get(() => externalImagePath)
               .Target(Target.Input);

            grp.AddNumericUpDown(NotI18n("Show after delay (s.)"), 0, 60, 1)
               .Get(() => delay)
               .Set(e => delay = e);
            
            // FireAndForget takes the task started by ShowAsync(), so the button handler does not
            // wait for the delay or for the notification.
            grp.AddButton((LocalizableString) "Show", () => TaskUtil.FireAndForget(ShowAsync()));
        }

        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            yield return new CancelButton(CancelButtonCaption);
        }

        /// <summary>
        /// An empty or cancelled selection leaves the previously chosen path in place.
        /// </summary>
        private void ShowOpenFileDialog()
        {
            var file = dialogs.OpenFile(NotI18n("Notification Image"), "PNG (*.png)|*.png");
            if (!string.IsNullOrEmpty(file))
            {
                externalImagePath = file;
            }
        }

        private async Task ShowAsync()
        {
            // All inputs are copied before the await, so edits made in the form during the delay
            // do not change the notification being shown.
            var title = this.title;
            var message = this.message;
            var showLink = this.showLink;
            var urlAddress = this.urlAddress;
            var urlTitle = this.urlTitle;
            var externalImagePath = this.externalImagePath;
            var showButtons = this.showButtons;
            var hideByTimeout = this.hideByTimeout;
            var duration = this.duration;
            var imageSource = this.imageSource;
            
            if (delay > 0)
            {
                await Task.Delay(TimeSpan.FromSeconds(delay));
            }
            
            ShowStatic(notificationManager, dialogs, urlOpener, title, message, showLink, urlAddress, urlTitle, externalImagePath, showButtons, hideByTimeout, duration, imageSource);
        }

        /// <summary>
        /// Being static, this method can only use the values passed in, not the dialog's fields,
        /// which may have changed while ShowAsync waited. The checks run in order (title and
        /// message, then image, then URL), and each failure shows a warning and returns before
        /// anything is displayed.
        /// </summary>
        private static void ShowStatic(INotificationManager notificationManager, IDialogs dialogs, IUrlOpener urlOpener, 
            string title, string message, bool showLink, string urlAddress, string urlTitle, string externalImagePath, 
            bool showButtons, bool hideByTimeout, int duration, ImageSource imageSource)
        {
            if (string.IsNullOrEmpty(title) || string.IsNullOrEmpty(message))
            {
                dialogs.Warning(NotI18n("Title and message cannot be null or empty"));
                return;
            }

            Eto.Drawing.Image image = null;
            // ImageSource.None matches no case, so the image stays null.
            switch (imageSource)
            {
                case ImageSource.Default: image = Theming.EtoIcons.Image;
                    break;
                case ImageSource.Custom:
                    if (string.IsNullOrEmpty(externalImagePath))
                    {
                        dialogs.Warning(NotI18n("Please select an image file"));
                        return;
                    }
                    // This loads the file directly. Any exception thrown while loading it is not
                    // caught in this method.
                    image = new Bitmap(externalImagePath);
                    break;
            }
            // With hideByTimeout false the time is null. With it true and duration 5, the time is
            // 5.
            var time = hideByTimeout ? (int?) duration : null;
            if (showLink)
            {
                // The URL must be absolute. For example, "landing-page.example" without a scheme
                // fails this check and shows the warning.
                if (!Uri.TryCreate(urlAddress, UriKind.Absolute, out var url))
                {
                    dialogs.Warning(NotI18n("Please fix the URL address formatting"));
                    return;
                }

                // When showButtons is false the list stays empty and is still passed to Show.
                var buttons = new List<INotificationButtonViewModel>();
                if (showButtons)
                {
                    // The primary button opens the original urlAddress string, not the parsed Uri.
                    // The secondary button's action does nothing.
                    buttons.Add(new NotificationButtonViewModel(() => urlOpener.OpenUrl(urlAddress), NotI18n("Go make it!"), NotificationButtonSize.Medium, NotificationButtonType.Primary));
                    buttons.Add(new NotificationButtonViewModel(() => { }, NotI18n("Close"), NotificationButtonSize.Small, NotificationButtonType.Secondary));
                }
                
                notificationManager.Show(NotI18n(title), NotI18n(message), image, NotI18n(urlTitle), url, NotificationExternalLinkSubject.HelpPage, buttons, time);
            }
            else
            {
                notificationManager.Show(NotI18n(title), NotI18n(message), image, time);
            }
        }

        private enum ImageSource
        {
            /// <summary>
            /// Listed first, so None has the value 0, although new dialogs start at Default.
            /// </summary>
            [UsedImplicitly] None,
            Default,
            Custom
        }
    }
}
