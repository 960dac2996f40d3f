/*
 * Shows a single non-modal feedback window, and only after sign-in succeeds. Show reuses an open
 * window by bringing it to the front. Otherwise it creates the FeedbackForm model, keyed to the
 * signed-in user name, once, and wraps it in a new UIFrameworkForm. CollectControls binds the
 * inputs to the Feedback object. BeforeCommit validates them and sends, and AfterCommit clears
 * both static references so the next Show starts from scratch.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Properties;

namespace Zenranix.Modeler.Main
{
    public class FeedbackForm : FormObject
    {
        private static readonly Icon icon = Icon.FromHandle(Resources.sprintr_icon_48.GetHicon());
        /// <summary>
        /// 5 * 1024 * 1024 = 5,242,880 bytes.
        /// </summary>
        private const int FIVE_MB = 5 * 1024 * 1024;

        private readonly Feedback feedback;
        private static FeedbackForm instance;
        private static UIFrameworkForm formInstance;

        FeedbackForm(string emailAddress)
        {
            feedback = new Feedback(emailAddress);
        }

        public static void Show(ISignInManager signInManager)
        {
            if (!signInManager.SignIn())
                return;

            // A disposed window means it was closed, so a new one has to be built.
            if(formInstance != null && !formInstance.IsDisposed)
            {
                formInstance.BringToFront();
                return;
            }

            // If a window closed without AfterCommit running, instance survives, and the new
            // window reopens the same Feedback with its earlier input.
            if(instance == null)
                instance = new FeedbackForm(signInManager.SignedInUser.UserName);

            ShowNewForm();
        }

        public override void AfterCommit()
        {
            base.AfterCommit();

            // clear singleton on close
            formInstance = null;
            instance = null;
        }

        static void ShowNewForm()
        {
            formInstance = new UIFrameworkForm("Submit Feedback", instance, new PropertiesFormConfig {OKCaption = "Submit"});

            formInstance.ShowIcon = true;
            formInstance.ShowInTaskbar = true;
            formInstance.Icon = icon;

            formInstance.Show();
        }

        public override void CollectControls(FormSpec form)
        {
            form.AddRadioButtonsEnum<FeedbackType>("Type")
                .Get(() => feedback.Type)
                .Set(v => feedback.Type = v);

            form.AddTextBox("Subject", 200)
                .Get(() => feedback.Subject)
                .Set(v => feedback.Subject = v)
                .Focused(true);

            form.AddMultilineTextBox("Details", lines: 7)
                .Get(() => feedback.Details)
                .Set(v => feedback.Details = v)
                .Resizable(true);

            const int SCREEN_WIDTH = 10;
            const int HIDE_WIDTH = 6;
            const int BUTTON_WIDTH = 60;

            // One row: the path box with Browse, a spacer column, then the Clear button.
            TableSpec uploadTable = form.AddTable(0);

            // With a getter and no setter, the box only displays the path, showing "(none)" when
            // empty; the path changes only through Browse or Clear.
            uploadTable.AddColumn(SCREEN_WIDTH, false).AddTextBoxAndButton("Upload file", "Browse...", ShowOpenFileDialog, true)
                .Get(() => StringUtil.WithDefault(feedback.UploadFilePath, "(none)"));

            uploadTable.AddColumn(HIDE_WIDTH, true);

            // The empty string is what BeforeCommit reads as "no attachment".
            uploadTable.AddColumn(BUTTON_WIDTH, true).AddButton("Clear", () => feedback.UploadFilePath = "");
        }

        void ShowOpenFileDialog()
        {
            // Cancelling returns null, which leaves any earlier selection in place.
            string path = Dialogs.OpenFile("Select File to Upload", "All files (*.*)|*.*");
            if(path != null)
                feedback.UploadFilePath = path;
        }

        /// <summary>
        /// Checks run in order and the first failure shows one error and returns false before any
        /// later check or the send runs. Whitespace-only subject or details count as empty. The
        /// file size is read from disk at commit time. When all checks pass, the result is whatever
        /// Send reports.
        /// </summary>
        public override bool BeforeCommit()
        {
            if(feedback.Subject.Trim() == "")
            {
                Dialogs.Error("Please enter a subject for your feedback.");
                return false;
            }

            if(feedback.Details.Trim() == "")
            {
                Dialogs.Error("Please enter your feedback in the 'Details' text box.");
                return false;
            }

            if(feedback.UploadFilePath != "" && new FileInfo(feedback.UploadFilePath).Length > FIVE_MB)
            {
                Dialogs.Error("The file you have selected is larger than 5 MB.");
                return false;
            }

            return feedback.Send();
        }
    }

}
