/*
 * Supplies the current UTC time through an interface, so a fixed clock can be substituted.
 */
using System;

namespace Zenranix.Modeler.UserManagement
{
    interface IDateTimeProvider
    {
        DateTime UtcNow { get; }
    }
}
