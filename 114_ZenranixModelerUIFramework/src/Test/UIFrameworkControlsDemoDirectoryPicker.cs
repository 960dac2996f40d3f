/*
 * Demonstrates the directory picker. A settings group shows the current selection, the dialog
 * title and the initial directory. Below it come one bound picker, one picker with only a getter,
 * and a layout group that places pickers beside text boxes and a button. The selected path, title
 * and initial directory live in properties of this object, and the texts derived from them are
 * computed when CollectControls runs.
 */
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework.Test
{
    
    public class UIFrameworkControlsDemoDirectoryPicker : IComponentTest
    {
        private string SelectedDirectory { get; set; }
        private string InitialDirectory { get; set; } = "C:\\";
        private string DialogTitle { get; set; } = "Please choose a folder";
        /// <summary>
        /// Same text as DialogTitle's starting value, so clearing the title leaves the dialog
        /// caption unchanged.
        /// </summary>
        private const string EMPTY_DIALOG_TITLE_PLACEHOLDER = "Please choose a folder";
        private string DirectoryPickerDialogTitle
        {
            get
            {
                // For example, a DialogTitle of "" or null yields "Please choose a folder", while
                // any other text is used as it is.
                return string.IsNullOrEmpty(DialogTitle) ? EMPTY_DIALOG_TITLE_PLACEHOLDER : DialogTitle;
            }
        }
        public void CollectControls(IGroup grp)
        {
            {
                string selectedDir = string.IsNullOrEmpty(SelectedDirectory) ? "<none>" : SelectedDirectory;
                var settings = grp.AddGroupBox(Localizations.NotI18n("Settings"));
                settings.AddLabel(Localizations.NotI18n($"The selected directory is: {selectedDir}"));
                settings.AddTextBox(Localizations.NotI18n("Dialog title"), null, readOnly: true).
                    Get(() => DialogTitle).Set(v => DialogTitle = v);
                settings.AddLabel(Localizations.NotI18n("The initial directory is used when there is no selected directory"));
                settings.AddTextBox(Localizations.NotI18n("Initial directory"), null, readOnly: true).
                    Get(() => InitialDirectory).Set(v => InitialDirectory = v);
            }
            grp.AddLabel(Localizations.NotI18n("Click the button for a popup dialog, or directly type a path in the textbox:"));
            // The dialog title and initial directory are passed as values read now, so later edits
            // to those properties reach this picker only when the controls are collected again.
            grp.AddDirectoryPicker(Localizations.NotI18n("Pick a folder"), Localizations.NotI18n(DirectoryPickerDialogTitle), InitialDirectory).
                Get(() => SelectedDirectory).Set(v => SelectedDirectory = v).
                MakeDefaultProperty();
            grp.AddLabel(Localizations.NotI18n("Pickers without a setter have a disabled button, and a textfield that's not editable:"));
            // Has only a getter returning a fixed path, and passes a blank title and an empty
            // initial directory.
            grp.AddDirectoryPicker(Localizations.NotI18n("Don't pick a folder"), Localizations.NotI18n(" "), "").
                Get(() => "C:\\Program\\Files\\Zenranix\\StudioPro");
            {
                var layoutGroup = grp.AddGroupBox(Localizations.NotI18n("Layout Check"));
                layoutGroup.AddLabel(Localizations.NotI18n("Here's the directory picker with some other controls to check alignment and margins:"));
                var testTable = layoutGroup.AddTable();
                // Two auto-expanding columns with spacing between them, so the picker and the
                // other controls can be compared side by side.
                var col1 = testTable.AddColumn(ColumnWidth.AutoExpand);
                testTable.AddSpacing();
                var col2 = testTable.AddColumn(ColumnWidth.AutoExpand);
                // Binds SelectedDirectory like the picker above, so both show and change the same
                // selection. This one passes an empty initial directory.
                col1.AddDirectoryPicker(Localizations.NotI18n("Pick a folder"), Localizations.NotI18n(DirectoryPickerDialogTitle), "").
                    Get(() => SelectedDirectory).Set(v => SelectedDirectory = v);
                // Hides its label and, like the text box below it, has only a getter.
                col1.AddDirectoryPicker(Localizations.NotI18n(" "), Localizations.NotI18n(" "), "").
                    Get(() => "C:\\Without\\A\\Control\\Label").ShowLabel(false).IndentControlMargin();
                col1.AddTextBox(Localizations.NotI18n("Normal text field"), null, readOnly: true).
                    Get(() => "Just some text");
                col2.AddTextBox(Localizations.NotI18n(" "), null, readOnly: true).
                    Get(() => "Another text field").ShowLabel(false);
                col2.AddButton(Localizations.NotI18n("Don't Click This Button"), () => { });
            }
        }
    }
}
