/*
 * One named configuration: its application root URL plus ordered lists of custom settings and
 * constant values. Each list is read as a read-only list and edited through add, remove and
 * insert-at-index methods. The camelCase names given to CodeGeneration, covering ports, JVM
 * options and database connection fields, have no member here.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Settings;

using System.Collections.Generic;
using Zenranix.StudioPro.ExtensionsAPI.Model;

[CodeGeneration(ExcludeProperties = [
	"runtimePortNumber",
	"adminPortNumber",
	"runtimePortOnlyLocal",
	"adminPortOnlyLocal",
	"maxJavaHeapSize",
	"extraJvmParameters",
	"databaseType",
	"databaseUrl",
	"databaseName",
	"databaseUseIntegratedSecurity",
	"databaseUserName",
	"databasePassword",
	"tracing",
])]
public interface IConfiguration : IElement, IStructure
{
	string Name { get; set; }
	string ApplicationRootUrl { get; set; }
	IReadOnlyList<ICustomSetting> GetCustomSettings();
	void AddCustomSetting(ICustomSetting customSetting);
	void RemoveCustomSetting(ICustomSetting customSetting);
	void InsertCustomSetting(int index, ICustomSetting customSetting);
	IReadOnlyList<IConstantValue> GetConstantValues();
	void AddConstantValue(IConstantValue constantValue);
	void RemoveConstantValue(IConstantValue constantValue);
	void InsertConstantValue(int index, IConstantValue constantValue);
}
