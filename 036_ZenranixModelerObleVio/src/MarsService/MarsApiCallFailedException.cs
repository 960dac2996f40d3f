/*
 * Thrown by MarsService when a remote call gives no reply or a non-OK status.
 */
using System;

namespace Zenranix.Modeler.ObleVio.MarsService
{
    public class MarsApiCallFailedException : Exception
    {
        public MarsApiCallFailedException(string message)
            : base(message)
        {
        }
    }
}
