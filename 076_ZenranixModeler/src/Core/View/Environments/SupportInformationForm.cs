/*
 * Shows a fixed block of support text in a wide dialog with one multiline box, and offers copy,
 * save and close buttons. The text is stored at construction and only read afterwards. Copy puts
 * it on the clipboard, while save hands it to the injected writer, which does the packaging and
 * asks where to put the result.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Core.View.Environments
{
    public class SupportInformationForm : DefaultFormSpec
    {
        private readonly string text;
        private readonly ISupportInformationWriter supportInformationWriter;

        public SupportInformationForm(string text, ISupportInformationWriter supportInformationWriter)
        {
            this.text = text;
            this.supportInformationWriter = supportInformationWriter;
        }

        public override string Title => "Support Information";

        public override int Width => 1000;

        private string Text => text;

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            // Only a getter is bound here, so copy and save always use the text given at
            // construction.
            grp.AddMultilineTextBox("Information", 40, null, true, true)
                .Get(() => Text)
                .ShowLabel(false);
        }

        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm uiForm)
        {
            yield return new DialogButtonSpec("Copy to Clipboard", OnCopyDetails, false, false, false, true, false);
            yield return new DialogButtonSpec("Save", OnSave, false, false, false, true, false);
            yield return new CloseButton(true, true, true);
        }

        private void OnCopyDetails()
        {
            Utility.WindowsClipboardUtil.SetText(Text);
        }

        private void OnSave()
        {
            supportInformationWriter.SaveToDisk(Text);
        }
    }
}
