/*
 * Two ways of specifying a delay date: by duration or by expression.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Workflows.Model
{
    public enum DelayDateOptions
    {
        Duration,
        Expression
    }
}
