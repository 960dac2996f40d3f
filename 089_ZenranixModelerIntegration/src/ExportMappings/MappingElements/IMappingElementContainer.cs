/*
 * Contract for an export-mapping node that lists its child MappingElements and accepts new ones
 * through AddChild.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration.ExportMappings.MappingElements
{
    public interface IMappingElementContainer : IDocumentObject, IHasContext
    {
        IEnumerable<MappingElement> Children { get; }

        void AddChild(MappingElement newMe);
    }

}
