/*
 * Base form spec that supplies a default for every form spec and window property, so a derived
 * spec only has to give a title and collect its controls. Derived specs override the virtual
 * members to change captions, sizing, window behaviour or the OK, cancel, close and load hooks.
 * Whether the buttons are OK and Cancel or a single Close depends on the protected CanEdit flag.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Controls.NotificationBar;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Controls.Windows;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework
{
    public abstract class DefaultFormSpec: IFormSpec, IWindowProperties
    {
        /// <inheritdoc />
        public abstract string Title { get; }
        // The form specs that derive from this give their title as a plain string.
        LocalizableString IFormSpec.Title => Title;
        /// <inheritdoc />
        public abstract void CollectControls(IGroup grp, IUIFrameworkForm uiForm);

        /// <summary>
        /// GetButtons passes these captions to the buttons it creates, so overriding them renames
        /// OK and Cancel without replacing the buttons.
        /// </summary>
        public virtual string OkButtonCaption => OkButton.OkCaption;
        /// <inheritdoc />
        public virtual string CancelButtonCaption => CancelButton.CancelCaption;
        /// <inheritdoc />
        public virtual bool CanBeOwner => true;
        /// <inheritdoc />
        public virtual bool SendAnalyticsEventOnOpen => true;
        /// <inheritdoc />
        void IFormSpec.CollectToolBarControls(IToolBar toolBar)
        {
        }

        /// <inheritdoc />
        public virtual bool LabelsAboveEditControls => false;

        /// <inheritdoc />
        public virtual IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            // The sequence is lazy, so CanEdit and the captions are read when the buttons are
            // enumerated, not when GetButtons is called.
            if (CanEdit)
            {
                yield return new OkButton(OkButtonCaption);
                yield return new CancelButton(CancelButtonCaption);
            }
            else
            {
                // A non-editable spec gets one Close button in place of OK and Cancel.
                yield return new CloseButton();
            }
        }

        /// <inheritdoc/>
        public virtual int ControlMargin => 136;

        /// <inheritdoc />
        public virtual int Width => 640;
        
        /// <inheritdoc />
        public virtual bool UseWidthForClientWidth => false;

        /// <inheritdoc/>
        public virtual int MaxFormHeight => 0;

        /// <inheritdoc />
        public virtual NotificationBar NotificationBar => null;

        /// <inheritdoc />
        public virtual void OnCancelPressed()
        {
        }

        /// <inheritdoc />
        public virtual bool OnOKPressed()
        {
            // The default accepts OK with no checks. An override can return false to refuse it.
            return true;
        }

        /// <inheritdoc />
        public virtual bool ShowWindowControls => true;

        /// <inheritdoc />
        public virtual void OnLoad()
        {
        }

        /// <inheritdoc />
        public virtual void OnLoadComplete()
        {
        }

        /// <inheritdoc />
        public virtual void OnShown(IUIFrameworkForm form)
        {
           
        }

        /// <inheritdoc />
        public virtual void OnClosed()
        {
        }

        /// <inheritdoc />
        public virtual bool CanClose()
        {
            return true;
        }

        /// <summary>
        /// The default is an empty name.
        /// </summary>
        public virtual string HelpPageName => "";

        /// <inheritdoc />
        public virtual bool AllowMaximize => true;
        /// <inheritdoc />
        public virtual bool AllowHorizontalResize => true;

        /// <inheritdoc />
        public virtual bool AllowCancellationByEsc => true;

        /// <summary>
        /// A read-only spec overrides this to false, so GetButtons yields only a Close button.
        /// </summary>
        protected virtual bool CanEdit => true;

        /// <summary>
        /// Returns false by default; derived specs override it to handle copy.
        /// </summary>
        public virtual bool OnCopy()
        {
            return false;
        }
    }
}
