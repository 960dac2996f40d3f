/*
 * Read-only dialog, 800 wide with only an OK button, that shows each (file name, contents) pair in
 * its own tab as a resizable multiline text box without a label.
 */
using System.Collections.Generic;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Integration.View
{
    public class ReadonlyMultipleStringsEditor : DefaultFormSpec
    {
        private readonly IList<(string filename, string contents)> values;

        public override int Width => 800;

        public ReadonlyMultipleStringsEditor(string title, IList<(string, string)> values)
        {
            Title = title;
            this.values = values;
        }

        public override string Title { get; }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            TabControlSpec tabControl = grp.AddTabControl();

            // Names the text boxes File_1, File_2 and so on, so each has a distinct name even when
            // file names repeat.
            int i = 1;
            foreach ((string filename, string contents) in values)
            {
                TabPageSpec tabPage = tabControl.AddTabPage(filename);
                tabPage
                    .AddMultilineTextBox($"File_{i++}", 12, isReadOnly: true)
                    .Get(() => contents)
                    .ShowLabel(false)
                    .Resizable();
            }
        }

        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            yield return new OkButton("OK");
        }
    }
}
