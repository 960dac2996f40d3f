using System;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// Fluent property binding. Each call returns TSpec, the implementing spec type, so calls chain
    /// as in Get(...).Set(...) without casts.
    /// </summary>
    public interface IEditablePropertySpec<T, out TSpec>
        where TSpec : IEditablePropertySpec<T, TSpec>
    {
        /// <summary>
        /// Called by the framework to retrieve the value of this property
        /// </summary>
        TSpec Get(Func<T> getter);

        /// <summary>
        /// Called by the framework to set the value of this property
        /// The value does not get commited to the model yet, because it might be
        /// set later in the 'Apply' callback, if applicable
        /// </summary>
        TSpec Set(Action<T> setter);

        /// <summary>
        /// Called by the framework to retrieve the default value of this property
        /// </summary>
        TSpec DefaultValue(T defaultValue);
    }
}
