/*
 * An entity container for sortings that supplies the member tree configuration and says whether
 * sorting on calculated attributes is supported.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows.Actions {
    public interface ISortingsListContainer : IEntityContainer, IDocumentObject, IUndoManagerProvider, IHasContext {
        MemberTreeConfig MemberTreeConfig { get; }
        bool SortingSupportedForCalculatedAttributes { get; }
    }
}
