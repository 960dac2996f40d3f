/*
 * Imports an ONNX model into an ML mapping document and generates matching domain model entities.
 * ImportAndMapOnnxFile copies the chosen file into the module's folder under the project's ML
 * source directory, maps the copy and then saves the module's domain model. Mapping runs as three
 * undoable steps in order. The inference mapper first reads the model, then the input and output
 * entities are generated, and last the output tensor shapes are filled in when only the outputs
 * have dynamic shapes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.ObleVio.MLKit.Deployment;
using Zenranix.Modeler.ObleVio.MLKit.Files;
using Zenranix.Modeler.ObleVio.MLKit.MLMappings;
using Zenranix.Modeler.ObleVio.MLKit.Utils;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using LogLevel = Zenranix.Modeler.Utility.Logging.LogLevel;

// ReSharper disable InconsistentNaming

namespace Zenranix.Modeler.ObleVio.MLKit.Mappings.ONNXMapper;

[Service]
public class ONNXMLMapper : IONNXMLMapper
{
	private const string NAME_PREFIX = "ML_";

	private const string INPUT = "Input_Entity_";

	private const string OUTPUT = "Output_Entity_";

	private const string MAP_ACTION_DESCRIPTION = "map MLMappingDocument";

	private readonly IProjectManager projectManager;

	private readonly IFileSystem fileSystem;

	private readonly IMLKitEntityGenerator entityGenerator;

	private readonly ILogger logger;

	private readonly IStorageUI storageUI;

	private readonly IMLTensorShapeHandler tensorShapeHandler;

	private readonly IONNXInferenceMapper onnxInferenceMapper;

	public ONNXMLMapper(
		IProjectManager projectManager,
		IFileSystem fileSystem,
		IMLKitEntityGenerator entityGenerator,
		ILogManager logManager,
		IStorageUI storageUI,
		IMLTensorShapeHandler tensorShapeHandler,
		IONNXInferenceMapper onnxInferenceMapper
	)
	{
		this.projectManager = projectManager;
		this.fileSystem = fileSystem;
		this.entityGenerator = entityGenerator;
		logger = logManager.GetCurrentClassLogger();
		this.storageUI = storageUI;
		this.tensorShapeHandler = tensorShapeHandler;
		this.onnxInferenceMapper = onnxInferenceMapper;
	}

	private static string GenerateName(MLMappingDocument mlMappingDocument, ModelDirection direction)
	{
		// e.g. a document named Classifier gives ML_Input_Entity_Classifier or
		// ML_Output_Entity_Classifier; a direction other than these two throws.
		StringBuilder stringBuilder = new(NAME_PREFIX);
		string text = direction switch
		{
			ModelDirection.Input => INPUT,
			ModelDirection.Output => OUTPUT
		};
		return stringBuilder.Append(text).Append(mlMappingDocument.Name).ToString();
	}

	/// <summary>
	/// Import new model (create zenranix structure)
	/// </summary>
	/// <param name="mLMappingDocument">MLMappingDocument</param>
	/// <param name="sourceOnnxFilePath">Source onnx file to import</param>
	/// <param name="updateLayout">Update layout of the entity in domain model</param>
	public void ImportAndMapOnnxFile(
		IMLMappingDocument mLMappingDocument,
		string sourceOnnxFilePath,
		Action<IDomainModel, IEntity, ModelDirection> updateLayout
	)
	{
		// The cast fails with InvalidCastException for any other IMLMappingDocument
		// implementation.
		MLMappingDocument mlMappingDocument = (MLMappingDocument)mLMappingDocument;
		string destinationOnnxFilePath = GetDestinationOnnxFilePath(mlMappingDocument, sourceOnnxFilePath);
		CopyOnnxFile(sourceOnnxFilePath, destinationOnnxFilePath);
		// Mapping reads the copied file, so the copy has to happen first.
		MapMLModel(mlMappingDocument, destinationOnnxFilePath, updateLayout);
		SaveMappingAndDomainModel(mlMappingDocument);
	}

	/// <summary>
	/// Map ONNX model into the ML mapping document and generate its entities.
	/// </summary>
	public void MapMLModel(
		MLMappingDocument mlMappingDocument,
		string mlModelFilePath,
		Action<IDomainModel, IEntity, ModelDirection> updateLayout
	)
	{
		UndoManager.Do(
			mlMappingDocument,
			MAP_ACTION_DESCRIPTION,
			() => onnxInferenceMapper.PopulateModelFromOnnx(mlMappingDocument, mlModelFilePath)
		);
		// The domain model may be null; it is passed on as is to entity generation and the layout
		// callback.
		IDomainModel? domainModel = mlMappingDocument.GetModule().DomainModel;
		UndoManager.Do(
			mlMappingDocument,
			"map entity in MLMappingDocument",
			() =>
			{
				// Input is generated before output, and each uses the tensor mappings created in
				// the first step, so that step must come before this one.
				GenerateAndMapEntity(mlMappingDocument, domainModel, ModelDirection.Input, updateLayout);
				GenerateAndMapEntity(mlMappingDocument, domainModel, ModelDirection.Output, updateLayout);
			}
		);

		UndoManager.Do(
			mlMappingDocument,
			"Calculate tensor shapes in MLMappingDocument",
			() =>
			{
				if (HasDynamicOutputShapesButAllStaticInputShapes(mlMappingDocument.MlModelMappings))
				{
					// Only output elements are recalculated; input shapes are already fully known
					// in this case.
					CalculateOutputShapes(mlMappingDocument.MlModelMappings.Output.Mappings);
				}
			}
		);
	}

	/// <summary>
	/// When all input shapes are static, we update the output dimensions if necessary.
	/// </summary>
	private bool HasDynamicOutputShapesButAllStaticInputShapes(MLModelMappings modelMappings)
	{
		return !HasDynamicShapes(modelMappings.Input.Mappings)
			&& HasDynamicShapes(modelMappings.Output.Mappings);
	}

	private bool HasDynamicShapes(IList<TensorMappingElement> tensorMappings)
	{
		return tensorMappings.Any(TensorShapeFormHelper.HasDynamicShapes);
	}

	private void CalculateOutputShapes(IList<TensorMappingElement> tensorMappings)
	{
		// The shape handler is applied to every output element, including ones whose shapes are
		// already static.
		tensorMappings.ForEach(tensorShapeHandler.CalculateAndSetOutputStaticTensorShapes);
	}

	private void GenerateAndMapEntity(
		MLMappingDocument mlMappingDocument,
		IDomainModel? domainModel,
		ModelDirection direction,
		Action<IDomainModel, IEntity, ModelDirection> updateLayout
	)
	{
		MLModelEntityMappings modelEntityMappings = ONNXMLMapperHelper.GetModelEntityMappings(
			mlMappingDocument,
			direction
		);
		string entityName = GenerateName(mlMappingDocument, direction);
		UndoManager.Do(
			domainModel,
			Localizations.I18n("generate entity {0}", entityName),
			() =>
			{
				(IEntity entity, IList<string>? enumerationsLeftTypeUnknown) =
					entityGenerator.GenerateAndMapEntity(
						mlMappingDocument,
						domainModel,
						in entityName,
						modelEntityMappings.Mappings
					);
				// The layout callback is optional and is skipped when null.
				updateLayout?.Invoke(domainModel!, entity, direction);
				// Storing the identifier links the input or output mappings to the entity just
				// generated.
				modelEntityMappings.EntityId = entity.Identifier;
				// At debug level, the generator's second result is logged one entry per line.
				if (logger.IsDebugEnabled)
				{
					logger.Log(
						LogLevel.Debug,
						string.Join(Environment.NewLine, enumerationsLeftTypeUnknown)
					);
				}
			}
		);
	}

	private string GetDestinationOnnxFilePath(
		MLMappingDocument mlMappingDocument,
		string sourceOnnxFilePath
	)
	{
		string onnxFileName = new FileInfo(sourceOnnxFilePath).Name;
		string sourceDirectoryPath = MlKitLocations.GetMLSourceDirectory(projectManager.Project);
		string moduleOfMappingName = mlMappingDocument.GetModule().Name.ToLowerInvariant();
		string destinationOnnxFilePath = Path.Combine(
			sourceDirectoryPath,
			moduleOfMappingName,
			onnxFileName
		);
		// A document that already has a model file keeps the plain path, so re-importing a file of
		// the same name overwrites it. A first import instead takes a suffixed name when the file
		// exists, e.g. model.onnx becomes model_2.onnx.
		if (!string.IsNullOrEmpty(mlMappingDocument.MlModelFileName))
		{
			return destinationOnnxFilePath;
		}

		return MLModelFiles.MakeUniqueFileName(
			fileSystem,
			moduleOfMappingName,
			destinationOnnxFilePath
		);
	}

	private void CopyOnnxFile(string sourceOnnxFilePath, string destinationOnnxFilePath)
	{
		try
		{
			// Both paths are allowed on the file system only for the copy and are removed in
			// finally even if the copy throws.
			fileSystem.AddAllowedPath(destinationOnnxFilePath);
			fileSystem.AddAllowedPath(sourceOnnxFilePath);
			// An existing destination file is overwritten unless it is the source file itself.
			if (!string.Equals(Path.GetFullPath(sourceOnnxFilePath), Path.GetFullPath(destinationOnnxFilePath), StringComparison.OrdinalIgnoreCase))
			{
				// Creating the folder and copying only happen when the full paths differ, ignoring
				// case, so picking the file already in place skips the copy.
				fileSystem.CreateDirectory(Path.GetDirectoryName(destinationOnnxFilePath));
				fileSystem.CopyFile(sourceOnnxFilePath, destinationOnnxFilePath);
			}
		}
		finally
		{
			fileSystem.RemoveAllowedPath(destinationOnnxFilePath);
			fileSystem.RemoveAllowedPath(sourceOnnxFilePath);
		}
	}

	private void SaveMappingAndDomainModel(MLMappingDocument mLMappingDocument)
	{
		// Only the module's domain model is saved here, and nothing happens when the module or its
		// domain model is null.
		IDomainModel? domainModel = mLMappingDocument.GetModule()?.DomainModel;
		domainModel?.Save(storageUI);
	}
}
