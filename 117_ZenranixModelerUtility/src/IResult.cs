/*
 * Outcome of an operation. The out on T lets an IResult<Derived> be passed wherever an
 * IResult<Base> is expected.
 */
using System;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Utility {
    public interface IResult<out T> {
        bool Successful { get; }
        T Value { get; }
        LocalizableString ErrorMessage { get; }
        Exception Exception { get; }
    }

}
