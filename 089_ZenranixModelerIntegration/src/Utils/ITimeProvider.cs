/*
 * Source of the current time, so callers can replace the system clock.
 */
using System;

namespace Zenranix.Modeler.Integration.Utils
{
    public interface ITimeProvider
    {
        DateTime CurrentDateTime { get; }
    }
}
