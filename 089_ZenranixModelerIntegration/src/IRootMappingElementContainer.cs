/*
 * Mapping element container for the top level, which also tells whether the mapping is an import.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration
{
    public interface IRootMappingElementContainer : IMappingElementContainer
    {
        bool IsImport { get; }
    }
}
