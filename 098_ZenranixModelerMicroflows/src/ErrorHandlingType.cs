/*
 * Error handling choices; the two custom variants are described as doing or skipping a rollback.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Microflows
{
    public enum ErrorHandlingType
    {
        Rollback,

        [Description("Custom with rollback")]
        Custom,

        [Description("Custom without rollback")]
        CustomWithoutRollBack,

        Continue,
        Abort
    }
}
