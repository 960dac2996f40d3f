/*
 * Lets a user pick a folder path, either by typing into an autocompleting text box or through a
 * folder browser dialog, and binds that path to a string property. DirectoryPickerControl keeps
 * the path in a field that it mirrors into its text box, and it raises SelectionChanged on every
 * assignment. DirectoryPickerEditController creates that control, copies each change into Property
 * and raises the value-changed notification. In UpdateEditControl it pushes the property's value
 * back with its own handler detached, so the refresh does not loop back into the property.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Forms {
	public class DirectoryPickerControl : UserControl {
		/// <summary>
		/// Holds the same text as txtSelection; it is assigned only through SelectedDirectory, so
		/// the two stay in step.
		/// </summary>
		private string selectedDirectory;
		private readonly string defaultDirectory;
		private readonly string description;
		private System.ComponentModel.IContainer components;
		private TextBox txtSelection;
		private Button btnSelect;

		/// <summary>
		/// Raised with no arguments; listeners read SelectedDirectory to get the new path.
		/// </summary>
		public event Action SelectionChanged;

		public DirectoryPickerControl(string description, string defaultDirectory) {
			this.description = description;
			this.defaultDirectory = defaultDirectory;
			
			InitializeComponent();
			SelectedDirectory = "";
			// The handler is attached only after the initial empty assignment, so construction
			// sets the field and text without going through the handler.
			txtSelection.TextChanged += txtSelection_TextChanged;
		}

		private void txtSelection_TextChanged(object sender, EventArgs e) {
			// Typing goes through the setter, so each keystroke updates the field and raises
			// SelectionChanged. The setter then writes back the same text, which does not change
			// it, so the chain stops there.
			SelectedDirectory = txtSelection.Text;
		}

		public string SelectedDirectory {
			get { return selectedDirectory; }
			set {
				selectedDirectory = value;
				txtSelection.Text = value;
				if (SelectionChanged != null) {
					SelectionChanged();
				}
			}
		}
		/// <summary>
		/// Only the Browse button is disabled; the text box itself stays editable.
		/// </summary>
		public bool ReadOnly {
			get { return !btnSelect.Enabled; }
			set {
				btnSelect.Enabled = !value;
			}
		}

		private void btnSelect_Click(object sender, EventArgs e) {
			// The dialog starts at the current path when that path is non-empty and exists on
			// disk, and at defaultDirectory otherwise, so a typed path to a folder that is gone
			// falls back to the default. Cancelling the dialog leaves the selection unchanged.
			using (FolderBrowserDialog dialog = new FolderBrowserDialog {
				Description = description,
				SelectedPath = SelectedDirectory != "" && Directory.Exists(SelectedDirectory) ? SelectedDirectory : defaultDirectory,
				ShowNewFolderButton = true
			})
			{
				if (dialog.ShowDialog() == DialogResult.OK)  {
					SelectedDirectory = dialog.SelectedPath;
					txtSelection.Text = SelectedDirectory;
				}
			}
		}
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.txtSelection = new TextBox();
			this.btnSelect = new Button();
			this.SuspendLayout();
			// 
			// txtSelection
			// 
			this.txtSelection.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.txtSelection.AutoCompleteMode = AutoCompleteMode.Suggest;
			this.txtSelection.AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
			this.txtSelection.Location = new Point(0, 0);
			this.txtSelection.Name = "txtSelection";
			this.txtSelection.Size = new Size(294, 20);
			this.txtSelection.TabIndex = 0;
			// 
			// btnSelect
			// 
			this.btnSelect.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnSelect.Location = new Point(300, 0);
			this.btnSelect.Name = "btnSelect";
			this.btnSelect.Size = new Size(60, 20);
			this.btnSelect.TabIndex = 1;
			this.btnSelect.Text = "Browse...";
			this.btnSelect.UseVisualStyleBackColor = true;
			this.btnSelect.Click += new EventHandler(this.btnSelect_Click);
			// 
			// DirectoryPickerControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.btnSelect);
			this.Controls.Add(this.txtSelection);
			this.Name = "DirectoryPickerControl";
			this.Size = new Size(360, 20);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}

	public class DirectoryPickerEditController : NormalEditController<string> {
		private readonly string description;
		private readonly string defaultDirectory;
		/// <summary>
		/// Assigned in CreateEditControl; UpdateEditControl and the handler use it, so they depend
		/// on CreateEditControl having run first.
		/// </summary>
		private DirectoryPickerControl selector;

		public DirectoryPickerEditController(string description, string defaultDirectory = "", bool showLabel = true)
			: base(showLabel) {
			this.description = description;
			this.defaultDirectory = defaultDirectory;
		}

		protected override Control CreateEditControl() {
			selector = new DirectoryPickerControl(description, defaultDirectory);
			selector.SelectionChanged += selector_SelectionChanged;
			return selector;
		}

		/// <summary>
		/// Writes every selector change straight into the property, including each keystroke in the
		/// text box.
		/// </summary>
		void selector_SelectionChanged() {
			Property.SetValue(selector.SelectedDirectory);
			RaisePropertyValueChanged();
		}

		protected override void UpdateEditControl() {
			string propertyValue = Property.GetValue();
			// Nothing is done when the value already matches. Otherwise the handler is detached
			// while the value is set, so a refresh from the property is not written back and does
			// not raise another change notification.
			if (selector.SelectedDirectory != propertyValue) {
				selector.SelectionChanged -= selector_SelectionChanged;
				selector.SelectedDirectory = propertyValue;
				selector.SelectionChanged += selector_SelectionChanged;
			}
			// ReadOnly is kept as the inverse of IsEditable and is assigned only when it differs.
			if (selector.ReadOnly != !Property.IsEditable) {
				selector.ReadOnly = !Property.IsEditable;
			}
		}

		public bool Equals(DirectoryPickerEditController other) {
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;
			// Two controllers are equal when the base comparison holds and their default directory
			// and description match, as for two pickers built with the same arguments.
			return base.Equals(other) && Equals(other.defaultDirectory, defaultDirectory) && Equals(other.description, description);
		}

		public override bool Equals(object obj) {
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			return Equals(obj as DirectoryPickerEditController);
		}

		public override int GetHashCode() {
			unchecked {
				int result = base.GetHashCode();
				// unchecked lets the multiply-by-397 combination wrap on overflow; a null string
				// contributes 0.
				result = (result*397) ^ (defaultDirectory != null ? defaultDirectory.GetHashCode() : 0);
				result = (result*397) ^ (description != null ? description.GetHashCode() : 0);
				return result;
			}
		}

		public static bool operator ==(DirectoryPickerEditController left, DirectoryPickerEditController right) {
			return Equals(left, right);
		}

		public static bool operator !=(DirectoryPickerEditController left, DirectoryPickerEditController right) {
			return !Equals(left, right);
		}
	}
}
