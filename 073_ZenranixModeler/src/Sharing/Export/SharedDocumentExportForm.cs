/*
 * Dialog spec for sharing a document. It shows a note that the content becomes publicly visible, a
 * required title and a resizable description, both bound to the form's fields through Get/Set
 * lambdas. Callers read the edited values back through ShareTitle, which trims, and
 * ShareDescription, which returns the text unchanged.
 */
using System.Text.RegularExpressions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Sharing.Export
{
    internal class SharedDocumentExportForm : DefaultFormSpec
    {
        private readonly string documentTypeName;
        private string shareTitle;
        private string shareDescription;

        public SharedDocumentExportForm(string documentTypeName, string shareTitle, string shareDescription)
        {
            this.documentTypeName = documentTypeName;
            this.shareTitle = shareTitle;
            this.shareDescription = shareDescription;
        }

        public override string Title
        {
            // TitleCase is applied only to the window title; the note texts use documentTypeName
            // as given.
            get { return "Share " + documentTypeName.TitleCase(); }
        }

        public override string OkButtonCaption
        {
            get { return "Share"; }
        }

        public string ShareTitle
        {
            // Trimmed on read, so "  My flow " comes back as "My flow"; shareTitle is expected to
            // be non-null.
            get { return shareTitle.Trim(); }
        }

        public string ShareDescription
        {
            get { return shareDescription; }
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            string privacyNote = string.Format("The contents of the {0}, including its documentation, will be made available online and will be publicly visible.", documentTypeName);

            var noteGroup = grp.AddGroupBox("Note");
            noteGroup.AddLabel(privacyNote);

            var detailsGroup = grp.AddGroupBox("Details");
            detailsGroup.AddTextBox("Title", 200, required: true)
                .Get(() => shareTitle).Set(v => shareTitle = v)
                .Validate(ValidateTitle);

            detailsGroup.AddMultilineTextBox("Description", 5)
                .Get(() => shareDescription).Set(v => shareDescription = v)
                .Resizable();

            detailsGroup.AddLabel(string.Format("This description will be published alongside the {0}. It is pre-filled with the documentation of the {0} (if any) but you can also describe the reason for sharing it.", documentTypeName))
                .IndentControlMargin();
        }

        private Validation ValidateTitle()
        {
            // After trimming, the title needs at least one ASCII letter: "123 !" is rejected and
            // "v2" passes. Letters outside a–z and A–Z do not count. Returning null means valid.
            return !Regex.IsMatch(shareTitle.Trim(), "[a-zA-Z]")
                ? Validation.LegacyBlockingError("The title should contain at least one letter.")
                : null;
        }
    }
}
