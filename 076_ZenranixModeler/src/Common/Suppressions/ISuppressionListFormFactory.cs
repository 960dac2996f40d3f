/*
 * Abstraction for obtaining a SuppressionsListForm instance.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Common.Suppressions
{
    internal interface ISuppressionListFormFactory
    {
        SuppressionsListForm Create();
    }
}
