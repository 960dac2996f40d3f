/*
 * Resolves where a mapping document's ML model file lives and picks free names for copies. A file
 * sits in the ML source directory, inside a folder named after the lowercased module, and is made
 * absolute by the module's project. Free names come from parsing any trailing underscore-number
 * suffix and counting upward until no file of that name exists.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ObleVio.MLKit.Deployment;
using Zenranix.Modeler.ObleVio.MLKit.MLMappings;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MLKit.Files;

public static class MLModelFiles
{
	public static bool MakeUniqueFileName(
		IFileSystem fileSystem,
		IMLMappingDocument srcMappingDocument,
		out string srcFilePath,
		out string destFilePath,
		out string relativeFilePath
	)
	{
		// Out values are set first, so they are empty strings when false is returned for a missing
		// source file.
		srcFilePath = GetAbsoluteFilePath(srcMappingDocument);
		destFilePath = string.Empty;
		relativeFilePath = string.Empty;
		if (!fileSystem.FileExists(srcFilePath))
		{
			return false;
		}

		string? dirName = Path.GetDirectoryName(srcFilePath);
		string baseName = Path.GetFileNameWithoutExtension(srcMappingDocument.MlModelFileName);
		string extension = Path.GetExtension(srcMappingDocument.MlModelFileName);
		destFilePath = GetUniqueFileNameSuggestion(fileSystem, dirName, baseName, extension);
		// Only the file name of the new path, the form stored in MlModelFileName.
		relativeFilePath = GetFileName(destFilePath);
		return true;
	}

	public static string MakeUniqueFileName(
		IFileSystem fileSystem,
		string moduleName,
		string srcFilePath
	)
	{
		string? dirName = Path.GetDirectoryName(srcFilePath);
		string baseName = Path.GetFileNameWithoutExtension(srcFilePath);
		string extension = Path.GetExtension(srcFilePath);
		// A path with no existing file is returned unchanged.
		return fileSystem.FileExists(srcFilePath)
				? GetUniqueFileNameSuggestion(fileSystem, dirName, baseName, extension)
				: srcFilePath;
	}

	public static string GetRelativePath(string moduleName, string filePath)
	{
		string fileName = Path.GetFileName(filePath);
		return Path.Combine(moduleName, fileName);
	}

	public static string GetFileName(string filePath)
	{
		return Path.GetFileName(filePath);
	}

	private static string GetUniqueFileNameSuggestion(
		IFileSystem fileSystem,
		string? path,
		string name,
		string? extension
	)
	{
		string delimiter = "_";
		(string baseName, int suffixIndex) = ParseFileName(name);
		while (true)
		{
			// Starts at the parsed index and counts up with no limit: "model" tries model_2, then
			// model_3 and so on.
			string newName = baseName + delimiter + suffixIndex;
			string testFileName = Path.Combine(path, (newName + extension));
			if (!fileSystem.FileExists(testFileName))
			{
				return testFileName;
			}

			suffixIndex = suffixIndex + 1;
		}
	}

	private static (String, int) ParseFileName(string name)
	{
		// The base must end in a non-digit, so "model_4" gives ("model", 4), while "v2_3" does not
		// match and gives v2_3_2; a suffix too large for int restarts at 1.
		Regex regex = new("^(.+\\D)_(\\d+)$");
		Match match = regex.Match(name);
		if (!match.Success)
		{
			return (name, 2);
		}

		string baseName = match.Groups[1].Value;
		return int.TryParse(match.Groups[2].Value, out int index) ? (baseName, index) : (baseName, 1);
	}

	public static string GetAbsoluteFilePath(
		IMLMappingDocument mappingDocument,
		IModule? moduleOverride = null
	)
	{
		IModule module = moduleOverride ?? mappingDocument.GetModule();
		IProject? project = module.Container;
		// Any folder part of the stored name is dropped.
		string name = Path.GetFileName(mappingDocument.MlModelFileName);
		return project.ToAbsolutePath(GetMLModelFile(module, name));
	}

	public static string GetMLModelFile(IModule module, string name)
	{
		return Path.Combine(GetMLSourceDirectory(module), name);
	}

	private static string GetMLSourceDirectory(IModule module)
	{
		return Path.Combine(MlKitLocations.GetMLSourceDirectoryName(), module.Name.ToLowerInvariant());
	}
}
