/*
 * Base for legacy form objects that add controls to a form and offer buttons, with two replaceable
 * callbacks a hosting form assigns to learn of value changes and OK presses. Both callbacks start
 * as no-op delegates. Button collection is a lazy iterator: an OK button comes first only when the
 * config asks for one, and a Cancel button always follows.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// DefaultFormSpec
    /// </summary>
    [Obsolete("Use DefaultFormSpec instead.")]
    public abstract class FormObject : IFormObject
    {
        /// <summary>
        /// Starts as an empty lambda so RaiseControlValuesChanged and OKPressed can be invoked
        /// before any host has assigned a handler.
        /// </summary>
        private Action controlValuesChanged = () => { };
        private Action okPressed = () => { };

        public virtual Action OKPressed
        {
            get { return this.okPressed; }
            set { this.okPressed = value; }
        }

        protected void RaiseControlValuesChanged() {
            this.controlValuesChanged();
        }

        public virtual Action ControlValuesChanged
        {
            get { return this.controlValuesChanged; }
            set { this.controlValuesChanged = value; }
        }

        public virtual void CollectControls(FormSpec form)
        {
        }

        public virtual Boolean BeforeCommit()
        {
            return true;
        }

        /// <summary>
        /// With ShowOKButton true this yields OK then Cancel; with false it yields only Cancel,
        /// each captioned from the config.
        /// </summary>
        public virtual IEnumerable<FormButtonSpec> GetButtons(PropertiesFormConfig config)
        {
            if (config.ShowOKButton)
            {
                yield return new OkButton(config.OKCaption);
            }

            yield return GetCancelButton(config);
        }

        protected static FormButtonSpec GetCancelButton(PropertiesFormConfig config)
        {
            return new CancelButton(config.CancelCaption);
        }

        public virtual void AfterCommit() { }
    }
}
