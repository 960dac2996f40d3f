/*
 * Contract for applying edited input tensor shapes and computing the output tensor shapes that
 * follow from them.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.MLKit.Mappings
{
    public interface IMLTensorShapeHandler
    {
        void UpdateStaticTensorShape(List<TensorDimensionMapping> tensorDimensionMappingList, TensorMappingElement element);

        void CalculateAndSetOutputStaticTensorShapes(TensorMappingElement element);
    }
}
