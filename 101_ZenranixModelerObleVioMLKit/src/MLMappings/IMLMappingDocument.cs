/*
 * Declares a named, undoable document that pairs an ML model file name with the mappings built for
 * it.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.ObleVio.MLKit.MLMappings
{
    public interface IMLMappingDocument : INamedDocument, IHasContext, IUndoManagerProvider, IElement
    {  
        string MlModelFileName { get; set; }

        MLModelMappings MlModelMappings { get; set; }
    }
}
