/*
 * Adapts a legacy IFormObject plus a PropertiesFormConfig into an IFormSpec for the dialog host.
 * The constructor collects the object's controls once into a FormSpec so ControlMargin and
 * MaxFormHeight can be read before the form loads. Each later CollectControls call builds a fresh
 * FormSpec, wires the object's callbacks to the hosting form and copies the elements into the
 * target group. OK, cancel and shown events run the config's actions around the object's commit
 * hooks. Most other window options come from the config or are fixed here.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Controls.NotificationBar;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework
{
    public class FormSpecFromFormObjectAndConfig : IFormSpec
    {
        private readonly IFormObject formObject;
        private readonly string title;
        private readonly int width;
        private readonly PropertiesFormConfig config;
        private FormSpec oldFormSpec;

        public FormSpecFromFormObjectAndConfig(IFormObject formObject, string title, PropertiesFormConfig config = null, int width = 640)
        {
            this.formObject = formObject;
            this.title = title;
            this.width = width;
            // A null config is replaced by defaults, so the config field itself is never null when
            // its actions and captions are read.
            this.config = config ?? new PropertiesFormConfig();

            // Early collection pass that lets ControlMargin and MaxFormHeight answer before the
            // first CollectControls(grp, uiForm); no host callbacks have been assigned by this
            // class yet.
            oldFormSpec = new FormSpec();
            formObject.CollectControls(oldFormSpec);
        }

        public string Title
        {
            get { return title; }
        }

        /// <summary>
        /// Reuses the string Title through a conversion from string to LocalizableString.
        /// </summary>
        LocalizableString IFormSpec.Title => Title;

        public bool CanBeOwner => true;

        public bool SendAnalyticsEventOnOpen => true;

        public NotificationBar NotificationBar => null;

        public void OnLoadComplete()
        {
        }

        public void CollectToolBarControls(IToolBar toolBar)
        {
        }

        public void OnCancelPressed()
        {
            config.CancelAction.Invoke();
        }

        public void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            // A fresh FormSpec per rebuild keeps elements from the previous pass from being added
            // again, and makes ControlMargin and MaxFormHeight follow the latest pass.
            this.oldFormSpec = new FormSpec();
            // Wired before collecting, so a value change or OK press the form object raises
            // reaches this form's rebuild or commit.
            this.formObject.ControlValuesChanged = uiForm.RebuildContents;
            this.formObject.OKPressed = uiForm.Commit;
            this.formObject.CollectControls(this.oldFormSpec);

            foreach (FormElement element in this.oldFormSpec.GetElements(Target.Both))
            {
                grp.Elements.Add(element);
            }
        }

        public bool LabelsAboveEditControls
        {
            get { return this.config.LabelsAboveEditControls; }
        }

        public int ControlMargin
        {
            get { return this.oldFormSpec.ControlMargin; }
        }

        public Size ButtonMargin
        {
            get { return new Size(6, 6); }
        }

        public int Width
        {
            get { return this.width; }
        }

        public bool UseWidthForClientWidth
        {
            get { return false; }
        }

        public int MaxFormHeight
        {
            get { return oldFormSpec.MaxFormHeight; }
        }

        public bool OnOKPressed()
        {
            // The && short-circuits: if BeforeCommit returns false the config's OKAction is not
            // invoked. AfterCommit runs only when both return true. For example, BeforeCommit true
            // and OKAction false yield false, and AfterCommit is skipped.
            bool result = this.formObject.BeforeCommit() && this.config.OKAction.Invoke();

            if (result)
            {
                this.formObject.AfterCommit();
            }

            return result;
        }

        public IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            // The form argument is ignored; the form object builds the buttons from this config.
            return this.formObject.GetButtons(this.config);
        }

        public bool CanClose()
        {
            return true;
        }

        public bool ShowWindowControls
        {
            get { return true; }
        }

        public void OnLoad()
        {
        }

        public void OnShown(IUIFrameworkForm form)
        {
            this.config.ShownAction.Invoke();
        }

        public void OnClosed()
        {
        }

        public string HelpPageName
        {
            get { return this.config.HelpPageName; }
        }

        public bool AllowMaximize
        {
            get { return this.config.AllowMaximize; }
        }

        public bool AllowHorizontalResize
        {
            get { return this.config.AllowHorizontalResize; }
        }

        public bool AllowCancellationByEsc
        {
            get { return true; }
        }

        public bool OnCopy()
        {
            return false;
        }
    }
}
