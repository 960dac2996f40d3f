/*
 * Names the two payload formats, XML and JSON, with display descriptions.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Integration
{
    public enum ContentType
    {
        [Description("XML")]
        Xml,

        [Description("JSON")]
        Json
    }
}
