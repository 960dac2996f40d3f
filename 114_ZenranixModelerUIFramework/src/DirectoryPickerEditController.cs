using System;
using Eto.Forms;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// Specialized instance of the <see cref="NormalEditController{T}"/> for <c>string</c> type which embeds a textbox and a directory picker button.
    /// </summary>
    public class DirectoryPickerEditController : NormalEditController<string>
    {
        private TextBoxAndButton control;
        private readonly LocalizableString dialogTitle;
        private readonly string initialDirectory;

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectoryPickerEditController"/> class.
        /// </summary>
        /// <param name="dialogTitle">The title of the file dialog window.</param>
        /// <param name="initialDirectory">The initial directory for the file dialog window.</param>
        /// <param name="showLabel">Show the label of this edit control, using this value when the property is edited in a grid. This parameter is ignored when this edit controller is used with a PropertyGrid as the label is always rendered.</param>
        public DirectoryPickerEditController(LocalizableString dialogTitle, string initialDirectory = "", bool showLabel = true) : base(showLabel)
        {
            this.dialogTitle = dialogTitle;
            this.initialDirectory = initialDirectory;
        }

        /// <inheritdoc />
        protected override Control CreateEtoEditControl()
        {
            // The field is set here, so the click, text and update handlers rely on this method
            // having run first.
            control = new TextBoxAndButton();
            control.Button.Text = (string)Localizations.I18n("Browse…");
            control.Button.Click += OnBrowseClicked;
            control.TextBox.TextChanged += (s, e) => OnTextControlTextChanged();
            control.TextBox.ID = Property.Name;
            return control;
        }

        private void OnBrowseClicked(object sender, EventArgs e)
        {
            var initial = Property.GetValue();
            // A null or empty property value falls back to the directory given at construction.
            if (String.IsNullOrEmpty(initial))
                initial = initialDirectory;

            using var dialog = new SelectFolderDialog();
            dialog.Title = (string)dialogTitle;
            // A path that does not exist, including an empty one, is not passed on, so the dialog
            // opens at its own default location.
            if (System.IO.Directory.Exists(initial))
                dialog.Directory = initial;

            // Cancelling leaves the text untouched. On OK, the new path reaches the property
            // through the TextChanged handler.
            if (dialog.ShowDialog(control) == DialogResult.Ok)
                control.TextBox.Text = dialog.Directory;
        }

        private void OnTextControlTextChanged()
        {
            // Setting the text from UpdateEtoEditControl also fires TextChanged. This check makes
            // that echo a no-op, so only real edits write the property and raise a change.
            if (Property.GetValue() != control.TextBox.Text)
            {
                Property.SetValue(control.TextBox.Text);
                RaisePropertyValueChanged();
            }
        }

        /// <inheritdoc />
        protected override void UpdateEtoEditControl()
        {
            var value = Property.GetValue();
            if (control.TextBox.Text != value)
                control.TextBox.Text = value;

            var isEditable = Property.IsEditable;
            // The button's Enabled state records the last applied editability, so the read-only
            // flag and style are touched only when editability actually changes.
            if (control.Button.Enabled != isEditable)
            {
                control.Button.Enabled = isEditable;
                control.TextBox.ReadOnly = !isEditable;
                control.TextBox.Style = isEditable ? "TextControlEditableStyle" : "TextControlReadonlyStyle";
            }
        }

        private bool Equals(DirectoryPickerEditController other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Compares the base settings, the initial directory and the title. The created control
            // is not part of equality.
            return base.Equals(other) && Equals(other.initialDirectory, initialDirectory) && Equals(other.dialogTitle, dialogTitle);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return Equals(obj as DirectoryPickerEditController);
        }
        /// <summary>
        /// Check if two <see cref="DirectoryPickerEditController"/> are equal.
        /// </summary>
        /// <param name="left">One <see cref="DirectoryPickerEditController"/> to check for equality.</param>
        /// <param name="right">The other <see cref="DirectoryPickerEditController"/> to check for equality.</param>
        /// <returns>True if the two <see cref="DirectoryPickerEditController"/> are equal.</returns>
        public static bool operator ==(DirectoryPickerEditController left, DirectoryPickerEditController right)
        {
            return Equals(left, right);
        }
        /// <summary>
        /// Check if two <see cref="DirectoryPickerEditController"/> are not equal.
        /// </summary>
        /// <param name="left">One <see cref="DirectoryPickerEditController"/> to check for not equality.</param>
        /// <param name="right">The other <see cref="DirectoryPickerEditController"/> to check for not equality.</param>
        /// <returns>True if the two <see cref="DirectoryPickerEditController"/> are not equal.</returns>
        public static bool operator !=(DirectoryPickerEditController left, DirectoryPickerEditController right)
        {
            return !Equals(left, right);
        }
    }
}
