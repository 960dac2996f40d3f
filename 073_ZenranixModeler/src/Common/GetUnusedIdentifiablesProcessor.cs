/*
 * Reports the identifiables for which no usage of their identifier was processed, with the
 * module-roles filter turned off.
 */
namespace Zenranix.Modeler.Common;

using System.Collections.Generic;
using System.Linq;

internal class GetUnusedIdentifiablesProcessor : BaseGetIdentifiablesProcessor
{
    public GetUnusedIdentifiablesProcessor(IEnumerable<IIdentifiable> allIdentifiables) : base(allIdentifiables, false)
    {
    }

    /// <summary>
    /// Whole groups are returned, so every identifiable that shares an unused identifier appears.
    /// </summary>
    public override IEnumerable<IIdentifiable> Results => this.AllIdentifiablesDict.Where(pair => !pair.Value.Item2).SelectMany(pair => pair.Value.Item1);
}
