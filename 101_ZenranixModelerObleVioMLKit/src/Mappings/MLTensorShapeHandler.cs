/*
 * Keeps the static tensor shapes of an ML mapping document and the types of its mapped entity
 * attributes in step. UpdateStaticTensorShape copies edited input dimensions onto an input element
 * and refreshes the input attribute types. Only when a dimension changed does it call
 * CalculateAndSetOutputStaticTensorShapes. That method builds zero-filled input tensors of the
 * static shapes, runs the ONNX model once, copies the resulting output dimensions back and
 * refreshes the output attribute types. If that run fails, the output static shapes are reset to
 * the model's declared shapes, and the error is logged and shown in a dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Microsoft.ML.OnnxRuntime;
using Microsoft.ML.OnnxRuntime.Tensors;
using Zenranix.Modeler.ObleVio.MLKit.Files;

namespace Zenranix.Modeler.ObleVio.MLKit.Mappings
{
    [Service]
    public class MLTensorShapeHandler : IMLTensorShapeHandler
    {
        private const string CALCULATION_ERROR_MESSAGE = "There was an error calculating output tensor shape(s). Check the details";
        private const string TENSOR_TYPE_NOT_SUPPORTED = "This tensor type is not supported: ";
        private const string FAILED_TO_REVERT_OUTPUT_TENSORS = "Failed to revert output tensors.";
        private const string ATTRIBUTE_IS_NULL = "Attribute is null for tensor: ";

        private readonly IDialogs dialogs;
        private readonly ILogger logger;

        public MLTensorShapeHandler(IDialogs dialogs, ILogManager logManager)
        {
            this.dialogs = dialogs;
            this.logger = logManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Entry i of the list is written to entry i of the element's static shape, so the list
        /// must not be longer than that shape.
        /// </summary>
        public void UpdateStaticTensorShape(List<TensorDimensionMapping> tensorDimensionMappingList, TensorMappingElement element)
        {
            bool hasChanges = false;
            for (int i = 0; i < tensorDimensionMappingList.Count; i++)
            {
                TensorDimensionMapping tensorData = tensorDimensionMappingList[i];
                if (element.StaticTensorShape[i].Dimension != tensorData.StaticDimension)
                {
                    hasChanges = true;
                }
                // The dimension is written even when it has not changed; the flag only decides
                // whether the outputs are recomputed.
                element.StaticTensorShape[i].Dimension = tensorData.StaticDimension;
            }

            // Three container steps up from a tensor element reach the owning mapping document.
            MLMappingDocument mlMappingDocument = element.Container.Container.Container;
            // Input attribute types are refreshed on every call, not only when a dimension
            // changed.
            UpdateEntityAttributeTypes(mlMappingDocument, ModelDirection.Input);

            if (hasChanges)
            {
                CalculateAndSetOutputStaticTensorShapes(element);
            }
        }

        public void CalculateAndSetOutputStaticTensorShapes(TensorMappingElement element)
        {
            MLMappingDocument mlMappingDocument = element.Container.Container.Container;
            // A -1 input dimension means the size is not set. If any input has one, no model run
            // is tried and the output shapes stay as they are.
            if (IsAnyStaticDimensionsMissing(mlMappingDocument.MlModelMappings))
            {
                return;
            }

            try
            {
                List<NamedOnnxValue> namedOnnxValues = new List<NamedOnnxValue>();
                foreach (TensorMappingElement tensorMappingElement in mlMappingDocument.MlModelMappings.Input.Mappings)
                {
                    // The element count is the product of the dimensions, starting from 1. For
                    // example, a shape of 1, 3, 224, 224 gives 150528.
                    int tensorSize = tensorMappingElement.StaticTensorShape.Select(p => p.Dimension).Aggregate(1, (x, y) => x * y);
                    // Each input tensor holds only default values, because only the shapes of the
                    // results are read afterwards.
                    NamedOnnxValue inputValue = CreateTensor(tensorMappingElement, tensorSize);
                    namedOnnxValues.Add(inputValue);
                }
                // The model file is loaded anew on each call, and both the session and the results
                // are disposed when the block ends.
                using var session = new InferenceSession(MLModelFiles.GetAbsoluteFilePath(mlMappingDocument));
                using IDisposableReadOnlyCollection<DisposableNamedOnnxValue> results = session.Run(namedOnnxValues);
                {
                    var outputs = mlMappingDocument.MlModelMappings.Output.Mappings;
                    for (int i = 0; i < outputs.Count; i++)
                    {
                        for (int j = 0; j < outputs[i].StaticTensorShape.Count; j++)
                        {
                            // Result i is matched by position to output mapping i, and only as
                            // many dimensions are copied as the mapping already holds. An
                            // unsupported element type yields an empty span, so indexing it throws
                            // and the error is handled by the catch below.
                            outputs[i].StaticTensorShape[j].Dimension = GetTensorDimensions(results.ElementAt(i))[j];
                        }
                    }

                    UpdateEntityAttributeTypes(mlMappingDocument, ModelDirection.Output);
                }
            }
            catch (Exception exception)
            {
                // The revert runs before the dialog, so the outputs are already back at the
                // model's declared shapes when the error is shown.
                RevertOutputTensorsToDefault(mlMappingDocument);
                LoggerUtil.Error(logger, exception.ToString());
                dialogs.Error(CALCULATION_ERROR_MESSAGE, exception.Message);
            }
        }

        /// <summary>
        /// Copies each output's declared TensorShape dimension onto its static shape by index, then
        /// refreshes the output attribute types. Failures here are only logged, so the caller can
        /// still show its error dialog.
        /// </summary>
        private void RevertOutputTensorsToDefault(MLMappingDocument mlMappingDocument)
        {
            try
            {
                foreach (TensorMappingElement tensorMappingElement in mlMappingDocument.MlModelMappings.Output.Mappings)
                {
                    for (int j = 0; j < tensorMappingElement.StaticTensorShape.Count; j++)
                    {
                        tensorMappingElement.StaticTensorShape[j].Dimension = tensorMappingElement.TensorShape[j].Dimension;
                    }
                }

                UpdateEntityAttributeTypes(mlMappingDocument, ModelDirection.Output);
            }
            catch (Exception exception)
            {
                LoggerUtil.Error(logger, FAILED_TO_REVERT_OUTPUT_TENSORS + exception?.ToString());
            }
        }

        /// <summary>
        /// Each attribute change is a separate undoable step on the entity. When a mapping's static
        /// shape has any dimension above 1, a non-String attribute becomes a String of length 0.
        /// When the shape is all ones and the attribute's type differs from the one the tensor type
        /// gives, the attribute is set back to that type; for example, shape 1, 1 with a Float32
        /// tensor returns it to Decimal.
        /// </summary>
        private void UpdateEntityAttributeTypes(MLMappingDocument mlMappingDocument, ModelDirection direction)
        {
            (IResult<IEntity> entityResult, IList<TensorMappingElement> mappings) = GetEntityAndMappings(mlMappingDocument, direction);

            // A missing or unresolved entity leaves all attributes untouched, and no error is
            // raised.
            if (entityResult == null || !entityResult.Successful)
            {
                return;
            }

            foreach (TensorMappingElement mapping in mappings)
            {
                bool shouldNotUpdateAttributeType = mapping.StaticTensorShape.Any(p => p.Dimension > 1);
                IAttr attribute = entityResult.Value.Attributes.FirstOrDefault(p => p.Identifier == mapping.AttributeId);

                // A mapping whose attribute is not found on the entity is logged and skipped, and
                // the remaining mappings are still processed.
                if (attribute == null)
                {
                    LoggerUtil.Error(logger, ATTRIBUTE_IS_NULL + mapping.Name);
                    continue;
                }

                IAttributeType originalType = AttrUtil.ToAttributeType(mapping.TensorType.ToAttributeTypeKind());
                if (!shouldNotUpdateAttributeType && originalType != attribute.Type)
                {
                    UndoManager.Do(entityResult.Value, "Revert attribute type to original type", () =>
                    {
                        attribute.Type = originalType;
                    });
                }
                else if (attribute.Type is not StringAttributeType)
                {
                    UndoManager.Do(entityResult.Value, "Update attribute type", () =>
                    {
                        attribute.Type = AttrUtil.ToAttributeType(AttributeTypeKind.String);
                        ((StringAttributeType)attribute.Type).Length = 0;
                    });
                }
            }
        }

        /// <summary>
        /// Resolves the entity for the chosen side without caching and pairs it with that side's
        /// mappings. Any direction other than Input is treated as Output.
        /// </summary>
        private (IResult<IEntity> entityResult, IList<TensorMappingElement> mappings) GetEntityAndMappings(MLMappingDocument mlMappingDocument, ModelDirection direction)
        {
            if (direction == ModelDirection.Input)
            {
                var inputEntityResult = mlMappingDocument.MlModelMappings.Input.EntityId.ResolveUncached(mlMappingDocument);
                var mappings = mlMappingDocument.MlModelMappings.Input.Mappings;
                return (inputEntityResult, mappings);
            }
            var outputEntityResult = mlMappingDocument.MlModelMappings.Output.EntityId.ResolveUncached(mlMappingDocument);
            var outputMappings = mlMappingDocument.MlModelMappings.Output.Mappings;
            return (outputEntityResult, outputMappings);
        }

        /// <summary>
        /// Builds a tensor of default values with the element's static shape and type, under the
        /// element's tensor name. The caller passes tensorSize as the product of the shape's
        /// dimensions. String tensors are filled with empty strings. Unknown tensor types throw,
        /// and the caller turns that into a revert.
        /// </summary>
        private NamedOnnxValue CreateTensor(TensorMappingElement mappingElement, int tensorSize)
        {
            var shape = mappingElement.StaticTensorShape.Select(p => p.Dimension).ToArray();
            switch (mappingElement.TensorType)
            {
                case TensorType.Integer8Tensor:
                    return NamedOnnxValue.CreateFromTensor(mappingElement.TensorName, new DenseTensor<sbyte>(new sbyte[tensorSize], shape));
                case TensorType.Integer16Tensor:
                    return NamedOnnxValue.CreateFromTensor(mappingElement.TensorName, new DenseTensor<short>(new short[tensorSize], shape));
                case TensorType.Integer32Tensor:
                    return NamedOnnxValue.CreateFromTensor(mappingElement.TensorName, new DenseTensor<int>(new int[tensorSize], shape));
                case TensorType.Integer64Tensor:
                    return NamedOnnxValue.CreateFromTensor(mappingElement.TensorName, new DenseTensor<long>(new long[tensorSize], shape));
                case TensorType.Float32Tensor:
                    return NamedOnnxValue.CreateFromTensor(mappingElement.TensorName, new DenseTensor<float>(new float[tensorSize], shape));
                case TensorType.Float64Tensor:
                    return NamedOnnxValue.CreateFromTensor(mappingElement.TensorName, new DenseTensor<double>(new double[tensorSize], shape));
                case TensorType.StringTensor:
                    return NamedOnnxValue.CreateFromTensor(mappingElement.TensorName, new DenseTensor<string>(Enumerable.Repeat(string.Empty, tensorSize).ToArray(), shape));
                case TensorType.BooleanTensor:
                    return NamedOnnxValue.CreateFromTensor(mappingElement.TensorName, new DenseTensor<bool>(new bool[tensorSize], shape));
                case TensorType.UnknownTensor:
                default:
                    throw new NotSupportedException(TENSOR_TYPE_NOT_SUPPORTED + mappingElement.TensorType.ToString());
            }
        }

        /// <summary>
        /// Reads the dimensions through the typed tensor view that matches the element type. A null
        /// array converts to an empty span, so any other element type gives an empty result.
        /// </summary>
        private ReadOnlySpan<int> GetTensorDimensions(DisposableNamedOnnxValue namedOnnxValue)
        {
            switch (namedOnnxValue.ElementType)
            {
                case TensorElementType.Float: return namedOnnxValue.AsTensor<float>().Dimensions;
                case TensorElementType.Double: return namedOnnxValue.AsTensor<double>().Dimensions;
                case TensorElementType.Int16: return namedOnnxValue.AsTensor<short>().Dimensions;
                case TensorElementType.Int32: return namedOnnxValue.AsTensor<int>().Dimensions;
                case TensorElementType.Int64: return namedOnnxValue.AsTensor<long>().Dimensions;
                case TensorElementType.Int8: return namedOnnxValue.AsTensor<sbyte>().Dimensions;
                case TensorElementType.String: return namedOnnxValue.AsTensor<string>().Dimensions;
                case TensorElementType.Bool: return namedOnnxValue.AsTensor<bool>().Dimensions;
                default: return null;
            }
        }

        /// <summary>
        /// Only input mappings are checked, and only -1 counts as a missing dimension.
        /// </summary>
        private bool IsAnyStaticDimensionsMissing(MLModelMappings mLModelMappings)
        {
            return mLModelMappings.Input.Mappings.Any(tensorMappingElement => tensorMappingElement.StaticTensorShape.Any(tensorDimension => tensorDimension.Dimension == -1));
        }
    }
}
