/*
 * Reads the IR and opset versions of an ONNX file through IMLModelReader and rejects the file when
 * any known version exceeds the highest supported value. ValidateVersions records the format and
 * versions on the import event. It then checks the IR version, the 'ai.onnx' opset and the
 * default-domain opset in that order, stopping at the first failure. Each failure puts the same
 * text into the out message and the event's ErrorMessage, and a read failure also logs and stores
 * the exception.
 */
using Google.Protobuf;
using Zenranix.Common;
using Zenranix.Modeler.ObleVio.MLKit.Files;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.ObleVio.MLKit.Validation;

[Service]
public class OnnxVersionValidator : IOnnxVersionValidator
{
    public const int MAX_IR_VERSION = 9;
    public const int MAX_OPSET_AI_VERSION = 20;

    readonly ILogger logger;
    readonly IMLModelReader modelReader;

    string ImportErrorMessage(string filePath) =>
        "ML model file ‘" + filePath + "’ wasn’t imported due to a technical issue.";

    string UnsupportedIRVersionMessage(string filePath, long actualVersion, int supportedVersion) =>
        $"ML model file ‘{filePath}’ wasn’t imported due to an unsupported IR (Intermediate Representation) version {actualVersion}. The highest supported version is {supportedVersion}.";

    string UnsupportedOpsetVersionMessage(string filePath, string actualVersion, int supportedVersion) =>
        $"ML model file ‘{filePath}’ wasn’t imported due to an unsupported opset version {actualVersion}. The highest supported version is {supportedVersion}.";

    string UnsupportedOpsetAIVersionMessage(string filePath, string actualVersion, int supportedVersion) =>
        $"ML model file ‘{filePath}’ wasn’t imported due an unsupported opset ‘ai.onnx’ version {actualVersion}. The highest supported version is {supportedVersion}.";

    string LoggerErrorMessage(string filePath) => "Error while parsing onnx file: " + filePath;

	public OnnxVersionValidator(ILogManager logManager, IMLModelReader modelReader)
	{
		this.modelReader = modelReader;
		logger = logManager.GetCurrentClassLogger();
	}

	public bool ValidateVersions(string sourceOnnxFilePath, MLKitModelFileImportedEvent importedEvent, out string message)
	{
		// Set before reading, so the format is recorded even when the file cannot be read.
		importedEvent.MLModelFormat = "onnx";

		Option<MLModelVersion> versions = TryReadModelVersion(sourceOnnxFilePath, importedEvent, out message);
		if (!versions.HasValue)
		{
			return false;
		}

		// Versions are recorded before they are checked, so the event carries them even for a file
		// that is then rejected.
		importedEvent.MLModelVersions["ir_version"] = (int) versions.Value.IrVersion;
		if (versions.Value.OnnxVersionDefaultDomain.HasValue)
		{
			importedEvent.MLModelVersions["opset_version"] = (int) versions.Value.OnnxVersionDefaultDomain.Value;
		}

		// Check IR version is supported
		if (!CheckVersionFor(versions.Value.IrVersion, MAX_IR_VERSION, importedEvent,
				UnsupportedIRVersionMessage(sourceOnnxFilePath, versions.Value.IrVersion, MAX_IR_VERSION), out message))
		{
			return false;
		}

		// Both opset checks use MAX_OPSET_AI_VERSION as their limit.
		if (!CheckVersionFor(versions.Value.AIOnnxVersion, MAX_OPSET_AI_VERSION, importedEvent,
				UnsupportedOpsetAIVersionMessage(sourceOnnxFilePath, NullableLongToString(versions.Value.AIOnnxVersion), MAX_OPSET_AI_VERSION), out message))
		{
			return false;
		}

		if (!CheckVersionFor(versions.Value.OnnxVersionDefaultDomain, MAX_OPSET_AI_VERSION, importedEvent,
				UnsupportedOpsetVersionMessage(sourceOnnxFilePath, NullableLongToString(versions.Value.OnnxVersionDefaultDomain), MAX_OPSET_AI_VERSION), out message))
		{
			return false;
		}

		return true;
	}

	string NullableLongToString(long? value)
	{
		// Gives the message text a readable value when a version is absent. CheckVersionFor never
		// reports an absent version, so this text is built but not shown.
		if (!value.HasValue)
		{
			return "(unknown)";
		}
		return $"{value}";
	}

	Option<MLModelVersion> TryReadModelVersion(string sourceOnnxFilePath, MLKitModelFileImportedEvent importedEvent, out string message)
	{
		message = string.Empty;
		try
		{
			return Option.Some(modelReader.GetVersions(sourceOnnxFilePath));
		}
		catch (InvalidProtocolBufferException e)
		{
			logger.Log(LogLevel.Error, LoggerErrorMessage(sourceOnnxFilePath), e);

			message = ImportErrorMessage(sourceOnnxFilePath);
			importedEvent.ErrorMessage = message;
			importedEvent.ExceptionDuringImport = e;

			return Option.None;
		}
	}

	bool CheckVersionFor(long? version, long maxVersion, MLKitModelFileImportedEvent importedEvent, string messageIfInvalid, out string message)
	{
		message = string.Empty;
		// An absent version passes. Otherwise the limit is inclusive: against MAX_IR_VERSION 9, IR
		// version 9 passes and IR version 10 fails.
		if (version.HasValue && (version > maxVersion))
		{
			message = messageIfInvalid;
			importedEvent.ErrorMessage = message;
			return false;
		}

		return true;
	}
}
