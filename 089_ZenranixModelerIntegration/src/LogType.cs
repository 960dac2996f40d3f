/*
 * Two log targets: the user interface or the console.
 */
using System;

namespace Zenranix.Modeler.Integration
{
    public enum LogType
    {
        UI,
        Console
    }
}
