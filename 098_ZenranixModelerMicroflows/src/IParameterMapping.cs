/*
 * Defines the mapping contract between a call argument and a callable-document parameter.
 * ParameterName comes by default from the Name of ParameterId.
 */
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.Microflows
{
    public interface IParameterMapping : INamedParameterMapping, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, IElement
    {
        IIdentifier<ICallableDocumentParameter> ParameterId { get; }

        string INamedParameterMapping.ParameterName => ((IIdentifier)this.ParameterId).Name;
    }
}
