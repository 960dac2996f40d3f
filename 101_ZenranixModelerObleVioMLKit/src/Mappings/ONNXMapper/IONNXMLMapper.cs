/*
 * Declares importing an ONNX file into a mapping document, calling the layout callback with a
 * domain model, an entity and a direction.
 */
using System;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.MLKit.MLMappings;

namespace Zenranix.Modeler.ObleVio.MLKit.Mappings.ONNXMapper
{
    public interface IONNXMLMapper
    {
        void ImportAndMapOnnxFile(
            IMLMappingDocument mLMappingDocument,
            string sourceOnnxFilePath,
            Action<IDomainModel, IEntity, ModelDirection> updateLayout);
    }
}
