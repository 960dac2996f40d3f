/*
 * A WinForms user control that renders a form described by an IFormsControlSpec and shows
 * validation errors and warnings beside the edit controls. Init stores the spec and calls
 * RefreshContents. RefreshContents asks the spec for a fresh RootGroup, fills its controls while
 * passing the previous tree along, relayouts, and swaps the new tree in as currentForm. Edit
 * controllers call back through IPropertiesControl to rebuild, enter, leave and update controls,
 * and each call refreshes that control's error and warning icons and tooltips from
 * currentValidations. ValidateProperties evaluates every validation anew, and when there are
 * errors it shows a dialog and turns the icons on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Utility.Properties;
using Zenranix.Modeler.Utility.UIFramework.Controls;

namespace Zenranix.Modeler.Utility.Forms
{
    public class FormsControl : UserControl, IPropertiesControl, IUIFrameworkControl
    {
        /// <summary>
        /// Built once and shared by all instances, because ErrorProvider takes an Icon rather than
        /// a bitmap.
        /// </summary>
        private static readonly Icon errorProviderIcon = Icon.FromHandle(Properties.Resources.Error.GetHicon());
        private static readonly Icon warningProviderIcon = Icon.FromHandle(Properties.Resources.Warning.GetHicon());
        private  IFormsControlSpec formObject;
        private RootGroup currentForm;
        /// <summary>
        /// Validations per control for the current tree; replaced on every refresh and filled as
        /// controls are initialised or updated.
        /// </summary>
        private ControlValidations currentValidations;
        /// <summary>
        /// Starts from the spec's AlwaysShowValidationIcons and is set to true once
        /// ValidateProperties finds errors. While it is false, no icons or tooltips are shown.
        /// </summary>
        private bool showValidations;
        /// <summary>
        /// The edit control reported by the last EnterControl, or null after LeaveControl; tooltips
        /// are shown only for this control.
        /// </summary>
        private Control activeEditControl;
        private int _preferredHeight;
        private int controlMargin;

        private IContainer components;
        private ErrorProvider errorProvider;
        private ErrorProvider warningProvider;
        private ToolTip errorTooltip;
        private ToolTip warningTooltip;

        public FormsControl()
        {
            InitializeComponent();
        }

                [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public int PreferredHeight
        {
            get { return _preferredHeight; }
            // Raises PreferredHeightChanged on every assignment that has subscribers, even when
            // the value is unchanged.
            private set
            {
                _preferredHeight = value;
                if (PreferredHeightChanged != null)
                    PreferredHeightChanged();
            }
        }

        [Description("Occurs when the PreferredHeight property of the PropertiesControl changes."), Category("Behavior")]
        public event Action PreferredHeightChanged;

        /// <summary>
        /// Starts as an empty delegate, so it can be raised without a null check.
        /// </summary>
        public event Action RefreshingContents = () => { };

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public bool IsResizable { get; private set; }

        /// <summary>
        /// Must run before RebuildContents or CommitEdit, since those use formObject or
        /// currentForm.
        /// </summary>
        public void Init(IFormsControlSpec formObj)
        {
            Zenranix.Modeler.Utility.Validate.ArgumentNotNull(formObj, "formObj");

            formObject = formObj;
            showValidations = formObj.AlwaysShowValidationIcons;
            Controls.Clear(); // no auto redraw by clearing
            RefreshContents();

            errorProvider.Icon = errorProviderIcon;
            warningProvider.Icon = warningProviderIcon;
        }

        /// <summary>
        /// Marshals to the UI thread when called from another thread, because RefreshContents
        /// creates and moves controls; Invoke waits until the refresh is done.
        /// </summary>
        public void RebuildContents()
        {
            if (InvokeRequired)
                Invoke(new Action(RefreshContents));
            else
                RefreshContents();
        }

        public void FocusElement(object obj)
        {
            FocusUtil.Focus(this, obj);
        }

        public void CommitEdit()
        {
            // Lets every form element push pending edits into its model before values are read.
            currentForm.ForEach(Target.Form, (FormElement p) => p.CommitEdit());
        }

        /// <summary>
        /// Makes a RefreshContents call that starts while another is running return at once,
        /// instead of rebuilding the tree twice.
        /// </summary>
        private bool refreshing;

        private void RefreshContents()
        {
            if (refreshing)
                return;
            refreshing = true;

            SuspendLayout();
            var newForm = new RootGroup();
            // A whole new tree is built on every refresh; currentForm is passed to FillControls
            // below as the previous tree, so matching controls such as tab pages can be taken
            // over.
            formObject.CollectControls(newForm, this);
            newForm.RemoveEmptyElements();
            newForm.Validate(Target.Form);
            // Reset before filling, so validations are gathered afresh as the new controls are
            // initialised.
            currentValidations = new ControlValidations();

            RefreshingContents();

            controlMargin = formObject.ControlMargin;
            IsResizable = newForm.IsResizable;

            // Lays out from the top-left corner at the current width and returns the total height
            // the form needs.
            var formHeight = newForm.FillControls(this, currentForm, this, Width, 0, 0);
            // The height is set to the needed height only while RelayoutControls runs and is then
            // restored, leaving the final size to the host through PreferredHeight. Example: with
            // Height 300 and formHeight 450, Height becomes 450 for the relayout, goes back to
            // 300, and PreferredHeight becomes 450.
            var lastHeight = Height;
            if (Height != formHeight)
                Height = formHeight;

            newForm.RelayoutControls(formHeight);
            if (Height != lastHeight)
                Height = lastHeight;
            currentForm = newForm;
            PreferredHeight = formHeight;

            ResumeLayout();
            refreshing = false;
        }

        /// <summary>
        /// For each element marked Focused, selects every enclosing tab page and focuses its
        /// control; if several are marked, the last one visited keeps focus.
        /// </summary>
        public void Shown()
        {
            currentForm.ForEach(Target.Form, (IHasFocusControl c) =>
                                                 {
                                                     if (c.Focused)
                                                     {
                                                         Control control = c.FocusControl;
                                                         EnsureVisible(control);
                                                         control.Focus();
                                                     }
                                                 });
        }

        /// <summary>
        /// Walks up the parent chain and selects each TabPage in its parent TabControl, so nested
        /// tabs are all opened.
        /// </summary>
        private static void EnsureVisible(Control current)
        {
            for (; current != null; current = current.Parent)
            {
                var page = current as TabPage;
                if (page != null)
                    ((TabControl) page.Parent).SelectedTab = page;
            }
        }

        /// <summary>
        /// A resize only corrects the page heights of tab controls; it does not refresh the form.
        /// </summary>
        private void PropertiesControl_Resize(object sender, EventArgs e)
        {
            if (currentForm == null)
                return;

            SuspendLayout();
            currentForm.ForEach(Target.Form, (TabControlSpec t) => t.FixPageHeights());
            ResumeLayout();
        }

        #region IPropertiesControl Members

        bool IPropertiesControl.ShowValidationIcons
        {
            get { return showValidations; }
        }

        bool IPropertiesControl.LabelsAboveEditControls
        {
            get { return formObject.LabelsAboveEditControls; }
        }

        int IPropertiesControl.ControlMargin
        {
            get { return controlMargin; }
        }

        /// <summary>
        /// Recording the control first matters, because UpdateValidationMessages shows tooltips
        /// only for activeEditControl.
        /// </summary>
        void IPropertiesControl.EnterControl(Control editControl)
        {
            activeEditControl = editControl;
            UpdateValidationMessages(editControl, currentValidations.Find(editControl));
        }

        /// <summary>
        /// activeEditControl is cleared first, so the update below refreshes the icons but shows no
        /// tooltip.
        /// </summary>
        void IPropertiesControl.LeaveControl(Control editControl)
        {
            activeEditControl = null;
            errorTooltip.Hide(editControl);
            warningTooltip.Hide(editControl);
            UpdateValidationMessages(editControl, currentValidations.Find(editControl));
        }

        /// <summary>
        /// Both icons sit 6 pixels to the right of the control. They never overlap, because a
        /// control has one validation, which is either a warning or an error.
        /// </summary>
        void IPropertiesControl.InitControl(IHasFocusControl spec)
        {
            Control control = spec.FocusControl;
            AddValidation(spec);
            errorProvider.SetIconAlignment(control, ErrorIconAlignment.MiddleRight);
            errorProvider.SetIconPadding(control, 6);
            warningProvider.SetIconAlignment(control, ErrorIconAlignment.MiddleRight);
            warningProvider.SetIconPadding(control, 6);
            UpdateValidationMessages(control, currentValidations.Find(control));
        }

        /// <summary>
        /// Evaluates a spec's validation only when its control has none yet, so it is computed at
        /// most once per refresh; a null delegate or a null result adds nothing.
        /// </summary>
        private void AddValidation(IHasFocusControl spec)
        {
            if (currentValidations.Find(spec.FocusControl) != null)
                return;
            var validation = spec.Validation == null ? null : spec.Validation();
            if (validation != null)
                currentValidations.Add(spec, validation);
        }

        void IPropertiesControl.UpdateControl(IHasFocusControl spec)
        {
            Control control = spec.FocusControl;
            AddValidation(spec);
            UpdateValidationMessages(control, currentValidations.Find(control));
        }

        #endregion

        /// <summary>
        /// Each provider is changed only when its text differs, and an empty text removes the icon.
        /// Tooltips appear 2 pixels below the control's bottom edge.
        /// </summary>
        private void UpdateValidationMessages(Control editControl, Validation validation)
        {
            if (!showValidations)
                return;

            // Any validation type other than Warning is shown as an error.
            string warning = "", error = "";
            if (validation != null)
            {
                if (validation.Type == ValidationType.Warning)
                    warning = validation.Message;
                else
                    error = validation.Message;
            }
            if (error != errorProvider.GetError(editControl))
            {
                errorProvider.SetError(editControl, "");
                if (error != "")
                    errorProvider.SetError(editControl, error);
            }
            if (warning != warningProvider.GetError(editControl))
            {
                warningProvider.SetError(editControl, "");
                if (warning != "")
                    warningProvider.SetError(editControl, warning);
            }

            if (editControl == activeEditControl)
            {
                if (error != "")
                    errorTooltip.Show(error, editControl, 0, editControl.Height + 2);
                else
                    errorTooltip.Hide(editControl);
                if (warning != "")
                    warningTooltip.Show(warning, editControl, 0, editControl.Height + 2);
                else
                    warningTooltip.Hide(editControl);
            }
        }

        /// <summary>
        /// When errors are found while icons are hidden, the icons are switched on and the form is
        /// rebuilt, so every invalid control shows its icon; the flag stays on afterwards.
        /// </summary>
        public bool ValidateProperties()
        {
            var valid = ValidateProperties(currentForm);
            if (!valid && !showValidations)
            {
                showValidations = true;
                RefreshContents();
            }
            return valid;
        }

        /// <summary>
        /// Only Error validations fail the form; warnings pass. Example: two errors give a dialog
        /// with a header line, a blank line, and then one "DisplayName: message" line per error.
        /// </summary>
        public static bool ValidateProperties(RootGroup form)
        {
            var validations = new ControlValidations();
            CollectValidations(form, validations);

            var errors = validations.FindAll(ValidationType.Error).ToList();
            if (!errors.Any())
                return true;

            var message = "The following errors were found." + Environment.NewLine;
            foreach (var message1 in errors)
                message = message + Environment.NewLine + message1.DisplayName + ": " + message1.Validation.Message;
            Dialogs.Error(message);
            return false;
        }

        /// <summary>
        /// Runs every validation delegate fresh, unlike the per-refresh cache in
        /// currentValidations.
        /// </summary>
        private static void CollectValidations(RootGroup form, ControlValidations validations)
        {
            foreach (IHasFocusControl spec in form.GetAllControlSpecs(Target.Form))
            {
                Validation validation = spec.Validation == null ? null : spec.Validation();
                if (validation != null)
                    validations.Add(spec, validation);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            errorProvider = new ErrorProvider(components);
            warningProvider = new ErrorProvider(components);
            errorTooltip = new ToolTip(components);
            warningTooltip = new ToolTip(components);
            ((ISupportInitialize) errorProvider).BeginInit();
            ((ISupportInitialize) warningProvider).BeginInit();
            SuspendLayout();
            errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            errorProvider.ContainerControl = this;
            warningProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            warningProvider.ContainerControl = this;
            errorTooltip.ToolTipIcon = ToolTipIcon.Error;
            errorTooltip.ToolTipTitle = "Error";
            warningTooltip.ToolTipIcon = ToolTipIcon.Warning;
            warningTooltip.ToolTipTitle = "Warning";
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "PropertiesControl";
            Size = new Size(400, 300);
            Resize += PropertiesControl_Resize;
            ((ISupportInitialize) errorProvider).EndInit();
            ((ISupportInitialize) warningProvider).EndInit();
            ResumeLayout(false);
        }
    }
}
