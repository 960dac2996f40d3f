/*
 * Declares how output static tensor shapes are computed for an element, and how its static shape
 * is updated from dimension mappings.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.MLKit.Mappings
{
    public interface IMLTensorShapeHandler
    {
        void CalculateAndSetOutputStaticTensorShapes(TensorMappingElement element);
        void UpdateStaticTensorShape(List<TensorDimensionMapping> tensorDimensionMappingList,
            TensorMappingElement element);
    }
}
