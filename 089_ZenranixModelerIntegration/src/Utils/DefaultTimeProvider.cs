/*
 * Default clock; each read returns the machine's current local time.
 */
using System;

namespace Zenranix.Modeler.Integration.Utils
{
    internal class DefaultTimeProvider : ITimeProvider
    {
        public DateTime CurrentDateTime
        {
            get{ return DateTime.Now; }
        }
    }
}
