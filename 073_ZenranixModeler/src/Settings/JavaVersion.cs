/*
 * Java runtime version offered for a project: 11, 17 or 21.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Settings
{
    public enum JavaVersion
    {
        [Description("Java 11")]
        Java11,
        [Description("Java 17")]
        Java17,
        [Description("Java 21")]
        Java21
    }
}
