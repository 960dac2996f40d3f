/*
 * Base decorator for IFormSpec that forwards members to a wrapped spec, so a subclass overrides
 * only the virtual members it wants to change. Every property, event hook, control collection, OK,
 * cancel and button request passes straight through. The two exceptions are CanClose and OnCopy.
 * They are not virtual and do not forward: they return fixed values regardless of the wrapped
 * spec. The wrapped spec is set once in the constructor and never replaced.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Controls.NotificationBar;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework
{
    abstract class FormSpecWrapper : IFormSpec
    {
        /// <summary>
        /// Target of every forwarded call; assigned once and read by each virtual member.
        /// </summary>
        private readonly IFormSpec wrappedFormSpec;

        protected FormSpecWrapper(IFormSpec wrappedFormSpec)
        {
            this.wrappedFormSpec = wrappedFormSpec;
        }

        public virtual LocalizableString Title
        {
            get { return wrappedFormSpec.Title; }
        }

        public virtual bool LabelsAboveEditControls
        {
            get { return wrappedFormSpec.LabelsAboveEditControls; }
        }

        public virtual int ControlMargin
        {
            get { return wrappedFormSpec.ControlMargin; }
        }

        public virtual bool CanBeOwner => wrappedFormSpec.CanBeOwner;

        public virtual bool SendAnalyticsEventOnOpen => wrappedFormSpec.SendAnalyticsEventOnOpen;

        public virtual NotificationBar NotificationBar => wrappedFormSpec.NotificationBar;

        public virtual void OnLoadComplete()
        {
            this.wrappedFormSpec.OnLoadComplete();
        }

        public virtual void CollectToolBarControls(IToolBar toolBar)
        {
            this.wrappedFormSpec.CollectToolBarControls(toolBar);
        }

        public virtual int Width
        {
            get { return wrappedFormSpec.Width; }
        }

        public virtual bool UseWidthForClientWidth
        {
            get { return wrappedFormSpec.UseWidthForClientWidth; }
        }

        public virtual int MaxFormHeight
        {
            get { return wrappedFormSpec.MaxFormHeight; }
        }

        public virtual string HelpPageName
        {
            get { return wrappedFormSpec.HelpPageName; }
        }

        public virtual bool AllowMaximize
        {
            get { return wrappedFormSpec.AllowMaximize; }
        }

        public virtual bool AllowHorizontalResize
        {
            get { return wrappedFormSpec.AllowHorizontalResize; }
        }

        public virtual bool AllowCancellationByEsc
        {
            get { return wrappedFormSpec.AllowCancellationByEsc; }
        }

        public virtual bool ShowWindowControls
        {
            get { return wrappedFormSpec.ShowWindowControls; }
        }

        public virtual void OnLoad()
        {
            this.wrappedFormSpec.OnLoad();
        }

        /// <summary>
        /// Passes along both the target group and the hosting form, so the wrapped spec can wire
        /// its callbacks to the same form that displays its elements.
        /// </summary>
        public virtual void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            this.wrappedFormSpec.CollectControls(grp, uiForm);
        }

        public virtual void OnShown(IUIFrameworkForm form)
        {
            this.wrappedFormSpec.OnShown(form);
        }

        public virtual void OnClosed()
        {
            this.wrappedFormSpec.OnClosed();
        }

        /// <summary>
        /// Returns the wrapped spec's verdict unchanged, so unless a subclass overrides this, the
        /// wrapped spec alone decides whether the dialog accepts OK.
        /// </summary>
        public virtual bool OnOKPressed()
        {
            return this.wrappedFormSpec.OnOKPressed();
        }

        public virtual void OnCancelPressed()
        {
            this.wrappedFormSpec.OnCancelPressed();
        }

        public virtual IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            return this.wrappedFormSpec.GetButtons(form);
        }

        /// <summary>
        /// Not forwarded and not virtual: always true, whatever the wrapped spec's own CanClose
        /// would return.
        /// </summary>
        public bool CanClose()
        {
            return true;
        }

        /// <summary>
        /// Not forwarded: always false, so any copy handling in the wrapped spec is not reached
        /// through this wrapper.
        /// </summary>
        public bool OnCopy()
        {
            return false;
        }
    }
}
