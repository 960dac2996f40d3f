/*
 * A base form that reports false for CanBeOwner and SendAnalyticsEventOnOpen and passes idle-time
 * invokes to its platform handler.
 */
using System;
using Eto;
using Eto.Forms;
using Zenranix.Modeler.Controls.Windows;

namespace Zenranix.Modeler.Controls.Forms
{
    [Handler(typeof(IFormBaseHandler))]
    public abstract class FormBase : Form, IWindowProperties
    {
        private IFormBaseHandler Handler => (IFormBaseHandler)base.Handler;

        public bool CanBeOwner => false;

        public bool SendAnalyticsEventOnOpen => false;
        
        public virtual void Show(Control owner)
        {
            // The owner becomes the control's containing window, or null when no control is given,
            // and it is set before Show is called.
            Owner = owner?.ParentWindow;
            Show();
        }

        protected void InvokeOnIdle(Action action)
        {
            Handler.InvokeOnIdle(action);
        }

        protected void BeginInvokeOnIdle(Action action)
        {
            Handler.BeginInvokeOnIdle(action);
        }

        public interface IFormBaseHandler : Form.IHandler
        {
            void InvokeOnIdle(Action action);
            void BeginInvokeOnIdle(Action action);
        }
    }
}
