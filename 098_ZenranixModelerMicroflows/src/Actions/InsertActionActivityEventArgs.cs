/*
 * Event arguments with a settable Canceled flag, false by default.
 */
using System;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows.Actions
{
    public class InsertActionActivityEventArgs : EventArgs
    {
        public bool Canceled { get; set; } = false;
    }
}
