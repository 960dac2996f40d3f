/*
 * Displays a single object selection in a read-only text box. A Select button asks a
 * caller-supplied function for a new value, and an optional Show button hands the current value to
 * a caller-supplied action. A selection made through the button updates the text and raises
 * SelectionChanged, while SetSelectionWithoutEvents updates it silently. The Show button is hidden
 * and the other controls are shifted right when no show action is supplied.
 */
using System;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Forms
{
    public class SelectorControl<T> : UserControl where T : class
	{
		private T selection;
		private System.ComponentModel.IContainer components;
		private TextBox txtSelection;
		private Button btnSelect;
		private Button btnShow;

		private event Action SelectionChangedHelper;
		/// <summary>
		/// Adding a handler first clears the existing one, so only the most recent subscriber is
		/// called.
		/// </summary>
		public event Action SelectionChanged 
		{
			add {
				SelectionChangedHelper = null;
				SelectionChangedHelper += value;
			}
			remove {
				SelectionChangedHelper -= value;
			}
		}

		/// <summary>
		/// Receives the current selection and returns an Option; an empty Option leaves the
		/// selection as it is.
		/// </summary>
		private Func<T, Option<T>> selectElement;
		
		private Action<T> showElement;

		public SelectorControl(Func<T, Option<T>> selectElement, Action<T> showElement) {
			InitializeComponent();
			SetSelectElement(selectElement);
			SetShowElement(showElement);
			// Starts with no selection, shown as "(none)"; no subscriber exists yet to receive the
			// event.
			Selection = null;
		}

		public void SetSelectElement(Func<T, Option<T>> _selectElement) {
			// A select function is required, while a null show action is allowed and hides the
			// Show button.
			Zenranix.Modeler.Utility.Validate.ArgumentNotNull(_selectElement);
			selectElement = _selectElement;
		}

		public void SetShowElement(Action<T> _showElement) {
			showElement = _showElement;
			if (showElement == null) {
				HideShowButton();
            } else {
				ShowShowButton();
			}
		}

		public T Selection {
			get { return selection; }
			private set {
				SetSelectionWithoutEvents(value);               
				if (SelectionChangedHelper != null) {
					SelectionChangedHelper();
				}
			}
		}

		private void ShowShowButton() 
		{
			// Returns early when the button is already visible, so the shift is not applied twice.
			if (btnShow.Visible) {
				return;
			}
		    // Places btnSelect one button width plus a 6-pixel gap to the left of btnShow and ends
		    // the text box 6 pixels before btnSelect. With btnShow at 300 and btnSelect 60 wide,
		    // btnSelect moves to 234 and the text box becomes 228 wide.
		    btnSelect.Location = new System.Drawing.Point(btnShow.Location.X - (btnSelect.Width + 6), btnSelect.Location.Y);
			txtSelection.Width = btnSelect.Location.X - 6;
            btnShow.Visible = true;
		}

		private void HideShowButton() 
		{ 
			if (!btnShow.Visible) {
				return;
			}
			btnShow.Visible = false;
            // btnSelect takes over btnShow's position, such as x = 300, and the text box widens to
            // 294.
            btnSelect.Location = new System.Drawing.Point(btnShow.Location.X, btnSelect.Location.Y);
            txtSelection.Width = btnSelect.Location.X - 6;
		}

		public void SetSelectionWithoutEvents(T value)
		{
			selection = value;
			txtSelection.Text = value == null ? "(none)" : value.ToString();
		}

		public bool ReadOnly {
			// The getter reads only btnSelect. The setter disables the text box and btnSelect but
			// leaves btnShow usable.
			get { return !btnSelect.Enabled; }
			set {
				txtSelection.Enabled = !value;
				btnSelect.Enabled = !value;
			}
		}
		
		private void btnSelect_Click(object sender, EventArgs e) {
			var newSelection = selectElement(selection);
			if (newSelection.HasValue) {
				Selection = newSelection.Value;
			}
		}

		private void btnShow_Click(object sender, EventArgs e) {
			// Selection may be null here.
			showElement(Selection);
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.txtSelection = new TextBox();
			this.btnSelect = new Button();
			this.btnShow = new Button();
			this.SuspendLayout();
			// 
			// txtSelection
			// 
			this.txtSelection.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.txtSelection.Location = new System.Drawing.Point(0, 0);
			this.txtSelection.Name = "txtSelection";
			this.txtSelection.ReadOnly = true;
			this.txtSelection.Size = new System.Drawing.Size(228, 20);
			this.txtSelection.TabIndex = 0;
			this.txtSelection.TabStop = false;
			// 
			// btnSelect
			// 
			this.btnSelect.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnSelect.Location = new System.Drawing.Point(234, 0);
			this.btnSelect.Name = "btnSelect";
			this.btnSelect.Size = new System.Drawing.Size(60, 20);
			this.btnSelect.TabIndex = 1;
			this.btnSelect.Text = "Select...";
			this.btnSelect.UseVisualStyleBackColor = true;
			this.btnSelect.Click += new EventHandler(this.btnSelect_Click);
			// 
			// btnShow
			// 
			this.btnShow.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnShow.Location = new System.Drawing.Point(300, 0);
			this.btnShow.Name = "btnShow";
			this.btnShow.Size = new System.Drawing.Size(60, 20);
			this.btnShow.TabIndex = 2;
			this.btnShow.Text = "Show";
			this.btnShow.UseVisualStyleBackColor = true;
			this.btnShow.Click += new EventHandler(this.btnShow_Click);
			// 
			// SelectorControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.btnShow);
			this.Controls.Add(this.btnSelect);
			this.Controls.Add(this.txtSelection);
			this.Name = "SelectorControl";
			this.Size = new System.Drawing.Size(360, 20);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
