/*
 * Extends the container contract with a link back to the enclosing container, plus the occurrence,
 * nillability, choice-alternative, entity-source and must-be-mapped properties that each nested
 * mapping element reports.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration.ExportMappings.MappingElements
{
    public interface IMappingElementContainerElement : IMappingElementContainer
    {
        IMappingElementContainer Container { get; }

        bool OccursMoreThanOnce { get; }
        int MinOccurs { get; }
        bool Nillable { get; }
        bool IsChoiceAlternative { get; }
        EntitySource EntitySource { get; }
        string Occurrence { get; }
        bool MustBeMapped { get; }
    }
}
