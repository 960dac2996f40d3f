/*
 * Declares the settings of a call to an import mapping: the mapping by qualified name, object
 * handling, commit mode, argument variable name, range, content type and a single-occurrence flag.
 */
using System.ComponentModel;
using Zenranix.StudioPro.ExtensionsAPI.Model.Integration;
using Zenranix.StudioPro.ExtensionsAPI.Model.ImportMappings;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows.Actions;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows
{
	/// <summary>
	/// Code generation is told to exclude the property named "mapping", the lowercase form of
	/// Mapping.
	/// </summary>
	[CodeGeneration(ExcludeProperties = new[] { "mapping" })]
	public interface IImportMappingCall : IElement
	{
		IQualifiedName<IImportMapping> Mapping { get; set; }
		ObjectHandlingBackupEnum ObjectHandlingBackup { get; set; }
		CommitEnum Commit { get; set; }
		string MappingArgumentVariableName { get; set; }
		IRange Range { get; set; }
		ContentType ContentType { get; set; }
		[DefaultValue(false)]
		bool ForceSingleOccurrence { get; set; }
	}
}
