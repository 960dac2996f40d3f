/*
 * Lists three ways a call's response can be handled, each labeled by a Description attribute.
 */
using System;
using System.ComponentModel;

namespace Zenranix.Modeler.Integration
{
    public enum ResponseHandlingEnum
    {
        [Description("Import mapping for the entire response")]
        Mapping,

        [Description("Store the response in a string variable")]
        String,

        [Description("Ignore the response")]
        None
    }
}
