/*
 * Gives the current UTC time as whole seconds since the Unix epoch.
 */
using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics
{
    [Service]
    public class TimestampProvider : ITimestampProvider
    {
        public long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }
}
