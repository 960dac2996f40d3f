/*
 * A name and string value pair stored in a configuration, both starting as empty strings, with
 * changes kept through undo-aware wrappers.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
	[Storage.ModelClass("Settings", "CustomSetting", SdkName = "Settings$CustomSetting")]
	public sealed class CustomSetting : DocumentObject<IConfiguration>, INamedDocumentObject
	{
		public const string DEFAULT_NAME = "";
		public const string DEFAULT_VALUE = "";

		private readonly UndoAware<string> _name;
		[Storage.ModelProperty(RetentionType = RetentionType.All, SdkName = "name")]
		public string Name { get => _name.Value; set => _name.Value = value; }

		private readonly UndoAware<string> _value;
		[Storage.ModelProperty(RetentionType = RetentionType.All, SdkName = "value")]
		public string Value { get => _value.Value; set => _value.Value = value; }

		/// <summary>
		/// Configuration.Check reports names that occur more than once among a configuration's
		/// custom settings.
		/// </summary>
		public CustomSetting(IConfiguration container) : base(container)
		{
			this._name = new UndoAware<string>(this, DEFAULT_NAME);
			this._value = new UndoAware<string>(this, DEFAULT_VALUE);
		}

		public override string GetHelpPageName()
		{
			return "configuration";
		}
	}
}
