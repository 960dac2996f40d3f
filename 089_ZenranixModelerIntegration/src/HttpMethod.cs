/*
 * The seven HTTP verbs offered here; each Description holds the verb's standard upper-case name,
 * while the member names use Pascal case.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Integration
{
    public enum HttpMethod
    {
        [Description("GET")]
        Get,

        [Description("POST")]
        Post,

        [Description("PUT")]
        Put,

        [Description("PATCH")]
        Patch,

        [Description("DELETE")]
        Delete,

        [Description("HEAD")]
        Head,

        [Description("OPTIONS")]
        Options
    }
}
