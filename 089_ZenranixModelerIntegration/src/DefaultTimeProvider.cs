/*
 * Supplies the current local time through ITimeProvider, reading DateTime.Now on every access.
 */
using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    #pragma warning disable OLP004
    internal class DefaultTimeProvider : ITimeProvider
    #pragma warning restore OLP004
    {
        public DateTime Now => DateTime.Now;
    }
}
