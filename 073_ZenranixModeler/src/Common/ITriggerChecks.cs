/*
 * Registered sources raise this event when a new check is needed.
 */
using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
    [RegisterAll]
    public interface ITriggerChecks
    {
        event Action? CheckNeeded;
    }
}
