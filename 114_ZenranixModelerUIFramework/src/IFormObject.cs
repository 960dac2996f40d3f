using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// A form should provide an implementation of this interface as a DataContext for the form.
    /// When the valid of the corresponding control is changed, the event DataChanged should be raised.
    /// OnOk will be invoked when a back-end transaction should be started. You can return a message to be shown
    /// </summary>
    [Obsolete("Use IFormSpec instead.")]
    public interface IFormObject
    {
        /// <summary>
        /// Generic 'OK' event; listen to it if you want something to happen when the form explicitly wants the data to be saved.
        /// Use ControlValuesChanged event to indicate that a form element value has changed. 
        /// </summary>
        Action OKPressed { get; set; }


        /// <summary>
        /// Generic 'ControlValuesChanged' event; the form will listen to it, and will keep its own 'invalid' boolean up to date. It will automatically disable the OK button if the property is true.
        /// Note that this will also cause CollectControls to be called again, so it will detect immediately if you for example add or remove any form controls. You can
        /// use this behaviour for example to show a disabled checkbox "show advanced controls" when the user is making a choice, and to automatically show/hide these controls if
        /// the check box value is changed.
        /// </summary>
        Action ControlValuesChanged { get; set; }

        /// <summary>
        /// In the form a container will be the parent of the Controls
        /// Find the control and add it to the Controls container
        /// </summary>
        /// <param name="form"></param>
        void CollectControls(FormSpec form);

        /// <summary>
        /// Called immediately before the value is committed.
        /// </summary>
        bool BeforeCommit();

        /// <summary>
        /// Called immediately after the value is committed.
        /// </summary>
        void AfterCommit();

        /// <summary>
        /// Called when the form is initializing.
        /// Implementers can use this to alter the form based on current settings.
        /// The <paramref name="config"/> argument contains some info passed by the caller.
        /// </summary>
        /// <param name="config">the form configuration for the created form</param>
        /// <returns>a collection of form buttons to be created</returns>
        IEnumerable<FormButtonSpec> GetButtons(PropertiesFormConfig config);
    }
}
