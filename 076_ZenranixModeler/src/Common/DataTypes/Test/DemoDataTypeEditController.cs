/*
 * Adds a "DataType" entry to the UI framework controls demo. It shows a data type edit control
 * bound to a property, and a read-only text box below it echoes the chosen value. The edit control
 * is given a folder inside a module of a new project. That folder is built on first use and reused
 * on later calls.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common.DataTypes;
using Zenranix.Modeler.Common.Parameters;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Test;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Strings;

namespace Zenranix.Modeler.Common.DataTypes.Test;

[Service]
public class DemoDataTypeEditController : IUIFrameworkControlsDemoPartProvider
{
	// We can't interact with the in-memory model, so we create a Folder with a Module as container with minimal content
	private Folder folder;
	/// <summary>
	/// Kinds offered by the edit control; one static list is shared by every instance.
	/// </summary>
	private static readonly IList<DataTypeKind> allowedParameterTypes = new List<DataTypeKind>
	{
		DataTypeKind.String,
		DataTypeKind.DateTime,
		DataTypeKind.Enumeration,
		DataTypeKind.Relationship,
		DataTypeKind.Boolean,
		DataTypeKind.Integer,
		DataTypeKind.Void,
		DataTypeKind.Decimal,
		DataTypeKind.Binary,
		DataTypeKind.GUID,
	};

	private DataType ParameterDataType { get; set; }

	public string Name => "DataType";

	public void CollectControls(IGroup grp)
	{
		// The getter and setter round-trip through ParameterDataType, which the text box below
		// reads back.
		grp.AddFormControl(Name, new DataTypeEditController(GetFolder(), allowedParameterTypes))
			.Get(() => ParameterDataType)
			.Set(v => ParameterDataType = v);

		grp.AddGroupBox("Selected DataType Value")
			.AddTextBox("Selected Value")
			.Get(() => ParameterDataType?.ToString())
			.ShowLabel(false);
	}

	private Folder GetFolder()
	{
		// Built once per controller, so repeated CollectControls calls share one folder and
		// module.
		if (folder == null)
		{
			folder = new Folder(null, "Folder");
			Module mod = new Module(new Project(), "DataType");
			folder.Container = mod;
		}

		return folder;
	}
}
