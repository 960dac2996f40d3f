using System;

namespace Zenranix.Modeler.UserManagement
{
    /// <summary>
    /// Provides <see cref="DateTime"/> instances for unit tests.
    /// </summary>
    internal interface IDateTimeProvider
    {
        /// <see cref="DateTime.UtcNow"/>
        DateTime UtcNow { get; }
    }
}
