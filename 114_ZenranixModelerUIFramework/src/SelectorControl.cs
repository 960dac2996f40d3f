/*
 * Lets the user pick a reference. A read-only text box shows the selection's text, or "(none)"
 * when nothing is selected. The Select button passes the current selection to the supplied
 * selectElement function and adopts the result only when it has a value. An optional Show button
 * passes the selection to showElement; it is visible only when both a show action and a selection
 * exist, and Select and the text box are shifted into the freed space when it is hidden.
 * Selections made through the button raise SelectionChanged, while SetSelectionWithoutEvents
 * updates the state silently.
 */
using System;
using System.Windows.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// User control with textbox to display reference, select button to set a reference and optional a show
    /// to show the referred element in the modeler.
    /// Used to set references in the UI Framework.
    /// </summary>
    public class SelectorControl<T> : UserControl where T : class
    {
        private T selection;
        Func<T, SelectorResult<T>> selectElement;
        Action<T> showElement;

        private System.ComponentModel.IContainer components;
        private TextBox txtSelection;
        private Button btnSelect;
        private Button btnShow;

        event Action SelectionChangedHelper;
        public event Action SelectionChanged
        {
            add
            {
                // Adding a handler first clears every previous one, so there is at most one
                // subscriber and a new subscription replaces the old one.
                this.SelectionChangedHelper = null;
                this.SelectionChangedHelper += value;
            }

            remove
            {
                this.SelectionChangedHelper -= value;
            }
        }

        public SelectorControl(Func<T, SelectorResult<T>> selectElement, Action<T> showElement)
        {
            InitializeComponent();
            this.SetSelectElement(selectElement);
            this.SetShowElement(showElement);
            // Sets the text to "(none)" and hides the Show button; no SelectionChanged subscriber
            // exists yet at this point.
            this.Selection = null;
        }

        public void SetSelectElement(Func<T, SelectorResult<T>> _selectElement)
        {
            // The select function is required, whereas the show action may be null, which keeps
            // the Show button hidden.
            Zenranix.Modeler.Utility.Validate.ArgumentNotNull(_selectElement, "_selectElement");
            selectElement = _selectElement;
        }

        public void SetShowElement(Action<T> _showElement)
        {
            showElement = _showElement;
            UpdateShowButtonVisibility();
        }

        private void UpdateShowButtonVisibility()
        {
            if (showElement == null || Selection == null)
                HideShowButton();
            else
                ShowShowButton();
        }

        public T Selection
        {
            get
            {
                return selection;
            }
            private set
            {
                SetSelectionWithoutEvents(value);
                if (SelectionChangedHelper != null)
                {
                    SelectionChangedHelper();
                }
            }
        }

        private void ShowShowButton()
        {
            if (btnShow.Visible)
                return;
            // Moves Select to the left of Show with a 6-pixel gap. With the designer sizes (Show
            // at 300, Select 60 wide), Select lands at 234 and the text box becomes 228 wide.
            btnSelect.Location = new System.Drawing.Point(btnShow.Location.X - (btnSelect.Width + 6), btnSelect.Location.Y);
            txtSelection.Width = btnSelect.Location.X - 6;
            btnShow.Visible = true;
        }

        private void HideShowButton()
        {
            if (!btnShow.Visible)
                return;
            btnShow.Visible = false;
            // Select takes over Show's position; with the designer sizes it moves to 300 and the
            // text box widens to 294.
            btnSelect.Location = new System.Drawing.Point(btnShow.Location.X, btnSelect.Location.Y);
            txtSelection.Width = btnSelect.Location.X - 6;
        }

        public void SetSelectionWithoutEvents(T value)
        {
            selection = value;
            UpdateShowButtonVisibility();
            var text = value?.ToString() ?? "(none)";
            if (this.txtSelection.Text != text)
            {
                this.txtSelection.Text = text;
            }
        }

        public bool ReadOnly
        {
            get
            {
                // Reports only the Select button's state; the Show button stays usable when
                // read-only.
                return !this.btnSelect.Enabled;
            }
            set
            {
                txtSelection.Enabled = !value;
                btnSelect.Enabled = !value;
            }
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            SelectorResult<T> result = this.selectElement(Selection);
            // HasValue false, such as a cancelled selection, leaves the selection unchanged and
            // raises no event.
            if (result.HasValue == true)
            {
                this.Selection = result.Value;
            }
        }

        private void btnShow_Click(object sender, EventArgs e)
        {
            // This click is only possible while Show is visible, which requires both a show action
            // and a selection.
            this.showElement(Selection);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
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
