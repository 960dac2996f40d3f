/*
 * Reports DateTime.UtcNow through IDateTimeProvider, so TokenStore's lifetime arithmetic reads
 * time from an injected source.
 */
using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UserManagement
{
    [Service]
    class DateTimeProvider : IDateTimeProvider
    {
        public DateTime UtcNow
        {
            get
            {
                return DateTime.UtcNow;
            }
        }
    }
}
