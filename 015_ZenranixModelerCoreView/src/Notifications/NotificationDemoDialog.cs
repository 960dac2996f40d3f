/*
 * Presents a test form for composing a notification popup and sending it through
 * INotificationManager. Each control is bound by getter and setter lambdas to a private field of
 * the dialog. The "Show" button runs Show, which reads those fields at that moment. Show validates
 * the input, picks an image and a timeout, and calls one of the manager's two Show overloads
 * depending on whether a link is wanted. The only footer button is Cancel, so closing the dialog
 * commits nothing.
 */
#nullable enable
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using OpenFileDialog = Eto.Forms.OpenFileDialog;

namespace Zenranix.Modeler.Core.View.Notifications
{
    public class NotificationDemoDialog : DefaultFormSpec
    {
        private readonly INotificationManager notificationManager;
        private readonly IDialogs dialogs;

        public override string Title => "Notification popup demo";

        /// <summary>
        /// These fields hold the form's state between edits and Show; their initial values prefill
        /// the controls.
        /// </summary>
        private string title = "Demo Notification";
        private string message = "This is a test notification message";
        private bool showLink = true;
        private string urlAddress = "https://www.vendor.example";
        private string urlTitle = "Zenranix landing page";
        /// <summary>
        /// Only used when hideByTimeout is true, in which case it is passed as the popup timeout in
        /// seconds.
        /// </summary>
        private int duration = 5; // seconds
        private ImageSource imageSource = ImageSource.Default;
        /// <summary>
        /// Stays null until a file is chosen in ShowOpenFileDialog, because no control writes it.
        /// </summary>
        private string? externalImagePath;
        private bool hideByTimeout = false;

        public NotificationDemoDialog(INotificationManager notificationManager, IDialogs dialogs)
        {
            this.notificationManager = notificationManager;
            this.dialogs = dialogs;
        }

        /// <summary>
        /// Every Set lambda writes straight into a dialog field, so Show always works with whatever
        /// the controls last set.
        /// </summary>
        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddTextBox("Title")
                .Get(() => title)
                .Set(e => title = e);

            grp.AddMultilineTextBox("Message")
                .Get(() => message)
                .Set(e => message = e);

            grp.AddRadioButtonsBool("Show link", "Yes", "No")
                .Get(() => showLink)
                .Set(e => showLink = e);
            // Editable receives the value showLink has at the moment CollectControls runs.
            grp.AddTextBox("URL")
                .Get(() => urlAddress)
                .Set(e => urlAddress = e)
                .Editable(showLink);
            grp.AddTextBox("URL title")
                .Get(() => urlTitle)
                .Set(e => urlTitle = e)
                .Editable(showLink);

            grp.AddCheckBox("Hide by timeout")
                .Get(() => hideByTimeout)
                .Set(v => hideByTimeout = v)
                .IndentControlMargin();

            // Limited to 0 through 60 in steps of 1.
            grp.AddNumericUpDown("Duration (s.)", 0, 60, 1)
                .Get(() => duration)
                .Set(e => duration = e)
                .Editable(hideByTimeout);

            grp.AddRadioButtonsEnum<ImageSource>("Image")
                .Get(() => imageSource)
                .Set(e => imageSource = e);
            // The button is enabled from the imageSource value read at collection time; the text
            // box only reads externalImagePath, which the button handler fills in.
            grp.AddTextBoxAndButton("Image source", "Select...", ShowOpenFileDialog,
                    isButtonEnabled: imageSource == ImageSource.Custom)
                .Get(() => externalImagePath).Target(Target.ViewModel);

            // This button fires a notification without closing the dialog, so several can be sent
            // in a row.
            grp.AddButton("Show", Show);
        }

        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            yield return new CancelButton(CancelButtonCaption);
        }

        /// <summary>
        /// Lets only PNG files be picked; if the user cancels, any earlier path is kept.
        /// </summary>
        private void ShowOpenFileDialog()
        {
            using var fd = new OpenFileDialog {Title = "Notification Image"};

            fd.Filters.Add(new FileFilter("PNG (*.png)", "*.png"));

            if (fd.ShowDialog(null) == DialogResult.Ok)
                externalImagePath = fd.FileName;
        }

        /// <summary>
        /// Each check returns before anything is shown: first an empty title or message, then a
        /// Custom image without a path, then a malformed URL when a link is requested.
        /// </summary>
        private void Show()
        {
            if (string.IsNullOrEmpty(title) || string.IsNullOrEmpty(message))
            {
                dialogs.Warning("Title and message cannot be null or empty");
                return;
            }

            // When ImageSource.None is selected, no switch case matches and the popup is sent with
            // a null image.
            Image? image = null;

            switch (imageSource)
            {
                case ImageSource.Default:
                    image = EtoIcons.Image;
                    break;
                case ImageSource.Custom:
                    if (string.IsNullOrEmpty(externalImagePath))
                    {
                        dialogs.Warning("Please select an image file");
                        return;
                    }
                    image = new Bitmap(externalImagePath);
                    break;
            }

            // For example, hideByTimeout true with duration 5 gives a timeout of 5; hideByTimeout
            // false gives null.
            var timeout = hideByTimeout ? duration : default(int?);

            if (showLink)
            {
                // With UriKind.Absolute, text that has no scheme fails to parse and only produces
                // the warning.
                if (!Uri.TryCreate(urlAddress, UriKind.Absolute, out var address))
                {
                    dialogs.Warning("Please fix the URL address formatting");
                    return;
                }

                notificationManager.Show(
                    title,
                    message,
                    image,
                    urlTitle,
                    address,
                    NotificationExternalLinkSubject.HelpPage, 
                    timeout);

                // Returning here keeps the link-less overload below from also running.
                return;
            }

            notificationManager.Show(
                title,
                message,
                image,
                timeout);
        }

        /// <summary>
        /// The members are offered as the choices of the "Image" radio group.
        /// </summary>
        private enum ImageSource
        {
            // ReSharper disable once UnusedMember.Local
            [UsedImplicitly]
            None,
            Default,
            Custom
        }
    }
}
