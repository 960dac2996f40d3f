/*
 * Contract for a document object that owns an ordered list of child mapping elements. It lets
 * callers append a child, insert one at an index, remove one, and look one up by element path.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    [ModelInterface("Mappings", "MappingElementContainer")]
    public interface IMappingElementContainer : IDocumentObject
    {
        IList<IMappingElement> GetChildren();

        void AddChild(IMappingElement child);

        void InsertChild(int index, IMappingElement child);

        void RemoveChild(IMappingElement child);

        IMappingElement FindChild(IElementPath elementPath);
    }
}
