/*
 * Dialog spec that asks for a model share address, with labels above the fields. Url is both the
 * bound field value and the result read after the dialog closes, and it can be preset before the
 * dialog is shown.
 */
using System;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Sharing.Import
{
    internal class ImportSharedDocumentForm : DefaultFormSpec
    {
        private readonly ModelShareUrlRecognizer modelShareUrlRecognizer;

        public ImportSharedDocumentForm([NotNull] ModelShareUrlRecognizer modelShareUrlRecognizer)
        {
            if (modelShareUrlRecognizer == null)
                throw new ArgumentNullException("modelShareUrlRecognizer");
            this.modelShareUrlRecognizer = modelShareUrlRecognizer;
        }

        public string Url { get; set; }

        public override string Title
        {
            get { return "Import Model Share"; }
        }

        public override bool LabelsAboveEditControls
        {
            get { return true; }
        }

        public override string OkButtonCaption
        {
            get { return "Import"; }
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddLabel("Enter the address of the model share you want to import:");

            grp.AddTextBox("Address", required: true)
                .Get(() => Url).Set(v => Url = v)
                .Validate(ValidateUrl);
        }

        private Validation ValidateUrl()
        {
            // The check is left to the injected recognizer; a rejected address gives a blocking
            // error, and returning null means valid.
            return !modelShareUrlRecognizer.IsValidUrl(Url)
                ? Validation.LegacyBlockingError("The address is not a valid model share URL.")
                : null;
        }
    }
}
