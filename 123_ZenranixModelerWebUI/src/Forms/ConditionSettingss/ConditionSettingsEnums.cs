/*
 * Enumerations for condition settings: how an element may be edited, which kind of condition
 * applies, and which condition settings are allowed.
 */
using System;
using System.ComponentModel;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.ConditionSettingss
{
	[ModelEnum("Forms", "EditableEnum")]
	public enum EditableEnum
	{
		[Description("Default")]
		Always,

		Never,

		[Description("Conditionally")]
		Conditional
	}

	public enum ConditionType
	{
		Visible,
		Editable
	}

	[Flags]
	public enum AllowedConditionSettings
	{
		/// <summary>
		/// The values are distinct powers of two, so they combine bitwise; for example, Attribute |
		/// IgnoreSecurity equals 5.
		/// </summary>
		Attribute = 1,
		ModuleRoles = 2,
		IgnoreSecurity = 4
	}
}
