/*
 * Records one invalid property value met while loading, together with the object, its containing
 * unit and the exception, and formats it as a readable message.
 */
using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Storage.Operations
{
    /// <summary>
    /// Stores information about an error in a value of a property when loading a unit from the database.
    /// </summary>
    public class StorageValueError
    {
        /// <summary>
        /// Unlike the other properties, this one can be reassigned after construction.
        /// </summary>
        public IStorageUnit ContainingUnit { get; set; }
        public IStorageObject Object { get; private set; }
        public string PropertyName { get; private set; }
        public object Value { get; private set; }
        public Exception Exception { get; private set; }

        public StorageValueError(IStorageUnit containingUnit, IStorageObject obj, string propertyName, object value, Exception exception)
        {
            ContainingUnit = containingUnit;
            Object = obj;
            PropertyName = propertyName;
            Value = value;
            Exception = exception;
        }

        public override string ToString()
        {
            // The message uses the innermost exception, so Exception must not be null here.
            var exception = Exception;
            while (exception.InnerException != null)
            {
                exception = exception.InnerException;
            }
            // The " in <unit>" part is added only when the failing object is not the containing
            // unit itself.
            var description = $"{Description.TypeAndName(Object, false, true)}{(Object == ContainingUnit ? "" : $" in {Description.TypeAndName(ContainingUnit, true, true)}")}";
            return $"{description} has an invalid value '{Value}' for property {PropertyName}. {exception.Message}\nStacktrace: \n{exception.StackTrace}";
        }
    }
}
