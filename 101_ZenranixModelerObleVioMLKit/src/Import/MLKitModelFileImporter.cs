/*
 * Imports an ONNX model file into an ML mapping document after validating it, and reports the
 * outcome as analytics events timed from the start of the call. Validation errors stop the import
 * and are returned. Warnings let the import proceed, and the warning text is returned with the
 * success. Any exception during validation, cleanup or mapping is reported as a failed import and
 * turned into a generic error result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.MLKit.Mappings.ONNXMapper;
using Zenranix.Modeler.ObleVio.MLKit.MLMappings;
using Zenranix.Modeler.ObleVio.MLKit.Validation;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.ObleVio.MLKit.Import;

[Service]
public class MLKitModelFileImporter : IMLKitModelFileImporter
{
	private readonly IONNXMLMapper mLMapper;
	private readonly IMLMappingDocumentCleaner cleaner;
	private readonly IMLKitAnalyticsManager analyticsManager;
	private readonly IModelFileValidator onnxValidator;
	private readonly ILogger logger;

	public MLKitModelFileImporter(
		IONNXMLMapper mLMapper,
		IMLMappingDocumentCleaner cleaner,
		IMLKitAnalyticsManager analyticsManager,
		IModelFileValidator onnxValidator,
		ILogManager logManager
	)
	{
		this.mLMapper = mLMapper;
		this.cleaner = cleaner;
		this.analyticsManager = analyticsManager;
		this.onnxValidator = onnxValidator;
		logger = logManager.GetCurrentClassLogger();
	}

	public Option<(string, ProblemSeverity)> ImportFile(
		string modelFilePath,
		IMLMappingDocument mLMappingDocument,
		Action<IDomainModel, IEntity, ModelDirection> updateEntityLayout
	)
	{
		// The file size is read before the try block, so an exception from FileInfo here reaches
		// the caller rather than the catch below.
		MLKitModelFileImportedEvent eventInfo =
			new()
			{
				DocumentId = mLMappingDocument.ID,
				FileSizeInBytes = new FileInfo(modelFilePath).Length
			};
		Stopwatch stopwatch = Stopwatch.StartNew();
		try
		{
			Option<(string, ProblemSeverity)> validationResult = ValidateOnnxFile(
				modelFilePath,
				eventInfo
			);
			if (validationResult is { HasValue: true, Value.Item2: ProblemSeverity.Error })
			{
				logger.Log(LogLevel.Error, validationResult.Value.Item1);
				analyticsManager.LogModelFileImportFailedEvent(eventInfo, stopwatch.ElapsedMilliseconds);
				return validationResult;
			}

			// Existing related non-persistable entities are cleared before the file is mapped
			// again.
			cleaner.DeleteRelatedNonPersistableEntities(mLMappingDocument);
			mLMapper.ImportAndMapOnnxFile(mLMappingDocument, modelFilePath, updateEntityLayout);
			analyticsManager.LogModelFileImportSucceededEvent(eventInfo, stopwatch.ElapsedMilliseconds);
			// Returns None or the warning result, never an error here.
			return validationResult;
		}
		catch (Exception ex)
		{
			analyticsManager.LogModelFileImportFailedEvent(eventInfo, stopwatch.ElapsedMilliseconds, ex);
			return Option.Some<(string, ProblemSeverity)>(("Failed to import", ProblemSeverity.Error));
		}
	}

	private Option<(string, ProblemSeverity)> ValidateOnnxFile(
		string sourceOnnxFilePath,
		MLKitModelFileImportedEvent importedEvent
	)
	{
		List<(string Message, ProblemSeverity Severity)> messages = new();
		onnxValidator.Validate(sourceOnnxFilePath, messages, importedEvent);
		if (messages.Count > 0)
		{
			string message = string.Join(
				Environment.NewLine,
				messages.Select(tuple => tuple.Message)
			);
			// One error among warnings makes the whole joined message an error, e.g. a warning
			// plus an error give a two-line message with Error severity.
			if (messages.Any(tuple => tuple.Severity == ProblemSeverity.Error))
			{
				return Option.Some((message, ProblemSeverity.Error));
			}

			return Option.Some((message, ProblemSeverity.Warning));
		}

		return Option.None;
	}
}
