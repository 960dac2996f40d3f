/*
 * Says whether the debugged app runs locally or remotely, and each member's Description attribute
 * holds a text explaining it.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Microflows.Debugger
{
    public enum ConnectionMode
    {
        [Description("A local app, for example when running from Eclipse.")]
        Local,
        [Description("An app running in the Zenranix Cloud or on another remote server.")]
        Remote
    }
}
