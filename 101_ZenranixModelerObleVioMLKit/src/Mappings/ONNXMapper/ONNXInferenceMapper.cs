/*
 * Builds an ML mapping document's model description from an ONNX file using ONNX Runtime.
 * PopulateModelFromOnnx replaces the document's mappings with a fresh root holding empty input and
 * output entity mappings. It then fills a fixed list of metadata entries and adds one tensor
 * mapping element for each input node and each output node of the inference session. Any exception
 * is logged with its full text and rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.ML.OnnxRuntime;
using Zenranix.Modeler.ObleVio.MLKit.Files;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using LogLevel = Zenranix.Modeler.Utility.Logging.LogLevel;

namespace Zenranix.Modeler.ObleVio.MLKit.Mappings.ONNXMapper;

[Service]
public class ONNXInferenceMapper : IONNXInferenceMapper
{
	private const string INPUT_NAME = "ML Model Input";
	private const string OUTPUT_NAME = "ML Model Output";
	private readonly IMLModelReader mlModelReader;
	private readonly ILogger logger;

	public ONNXInferenceMapper(IMLModelReader mlModelReader, ILogManager logManager)
	{
		this.mlModelReader = mlModelReader;
		logger = logManager.GetCurrentClassLogger();
	}

	private static void CreateMappingElement(
		KeyValuePair<string, NodeMetadata> node,
		MLModelEntityMappings entityMappings
	)
	{
		TensorMappingElement tensorMappingElement;
		// Tensor nodes keep their element type, converted by OnnxUtils, and get one
		// TensorDimension per dimension in order; any other node becomes a StringTensor with no
		// dimensions added.
		if (node.Value.IsTensor)
		{
			tensorMappingElement = new TensorMappingElement(entityMappings)
			{
				TensorName = node.Key,
				TensorType = OnnxUtils.ToTensorType(node.Value.ElementType)
			};
			foreach (int dimension in node.Value.Dimensions)
			{
				TensorDimension tensorDimension = new(tensorMappingElement) { Dimension = dimension };
				tensorMappingElement.TensorShape.Add(tensorDimension);
			}
		}
		else
		{
			tensorMappingElement = new TensorMappingElement(entityMappings)
			{
				TensorName = node.Key,
				TensorType = TensorType.StringTensor
			};
		}
		entityMappings.Mappings.Add(tensorMappingElement);
	}

	public void PopulateModelFromOnnx(MLMappingDocument mlMappingDocument, string mlModelFilePath)
	{
		try
		{
			// Only the file name is stored, not the full path.
			mlMappingDocument.MlModelFileName = MLModelFiles.GetFileName(mlModelFilePath);
			// Input and Output must exist before MapModelMappings runs, because it looks them up
			// through ONNXMLMapperHelper.
			mlMappingDocument.MlModelMappings = new MLModelMappings(mlMappingDocument);
			mlMappingDocument.MlModelMappings.Input = new MLModelEntityMappings(
				mlMappingDocument.MlModelMappings,
				INPUT_NAME
			);
			mlMappingDocument.MlModelMappings.Output = new MLModelEntityMappings(
				mlMappingDocument.MlModelMappings,
				OUTPUT_NAME
			);
			// Schema and opset versions come from the model reader, not the session; the session
			// below is disposed when the method exits, after all its metadata has been read.
			MLModelVersion versions = mlModelReader.GetVersions(mlModelFilePath);
			using InferenceSession inferenceSession = new(mlModelFilePath);
			MapModelMetadata(mlMappingDocument, mlModelFilePath, inferenceSession.ModelMetadata, versions);
			MapModelMappings(mlMappingDocument, inferenceSession.InputMetadata, ModelDirection.Input);
			MapModelMappings(mlMappingDocument, inferenceSession.OutputMetadata, ModelDirection.Output);
		}
		catch (Exception e)
		{
			logger.Log(LogLevel.Error, e.ToString());
			throw;
		}
	}

	private static void MapModelMappings(
		MLMappingDocument mlMappingDocument,
		IReadOnlyDictionary<string, NodeMetadata> nodesToMap,
		ModelDirection direction
	)
	{
		MLModelEntityMappings modelEntityMappings = ONNXMLMapperHelper.GetModelEntityMappings(
			mlMappingDocument,
			direction
		);
		// Elements are added in the dictionary's enumeration order.
		foreach (KeyValuePair<string, NodeMetadata> node in nodesToMap)
		{
			CreateMappingElement(node, modelEntityMappings);
		}
	}

	private static void MapModelMetadata(
		MLMappingDocument mlMappingDocument,
		string mlModelFilePath,
		ModelMetadata mlModelMetadata,
		MLModelVersion mlModelVersion
	)
	{
		// Clearing first means a re-import leaves exactly these seven entries, in this order.
		mlMappingDocument.MlModelMetadata.Clear();
		mlMappingDocument.MlModelMetadata.Add(
			CreateMetadata(mlMappingDocument, "FileName", Path.GetFileName(mlModelFilePath))
		);
		mlMappingDocument.MlModelMetadata.Add(
			CreateMetadata(mlMappingDocument, "Domain", mlModelMetadata.Domain)
		);
		mlMappingDocument.MlModelMetadata.Add(
			CreateMetadata(mlMappingDocument, "ProducerName", mlModelMetadata.ProducerName)
		);
		mlMappingDocument.MlModelMetadata.Add(
			CreateMetadata(mlMappingDocument, "FileSize", GetFileSize(mlModelFilePath))
		);
		mlMappingDocument.MlModelMetadata.Add(
			CreateMetadata(mlMappingDocument, "SchemaVersion", mlModelVersion.IrVersion.ToString())
		);
		// An opset version without a value is shown as the text undefined.
		mlMappingDocument.MlModelMetadata.Add(
			CreateMetadata(
				mlMappingDocument,
				"OpsetVersion",
				mlModelVersion.OnnxVersionDefaultDomain.HasValue
					? mlModelVersion.OnnxVersionDefaultDomain.ToString()
					: "undefined"
			)
		);
		mlMappingDocument.MlModelMetadata.Add(
			CreateMetadata(mlMappingDocument, "ModelVersion", mlModelMetadata.Version.ToString())
		);
	}

	private static MLModelMetadata CreateMetadata(
		MLMappingDocument mlMappingDocument,
		string metadataName,
		string metadataValue
	)
	{
		return new MLModelMetadata(mlMappingDocument) { Name = metadataName, Value = metadataValue };
	}

	private static string GetFileSize(string filePath)
	{
		FileInfo fileInfo = new(filePath);
		// e.g. a 2048-byte file gives "2048 bytes".
		return $"{fileInfo.Length} bytes";
	}
}
