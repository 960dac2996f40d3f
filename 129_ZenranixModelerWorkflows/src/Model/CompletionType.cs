/*
 * Enumerates two completion kinds as named values: relative and absolute.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Workflows.Model
{
    public enum CompletionType
    {
        Relative,
        Absolute
    }
}
