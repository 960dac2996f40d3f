/*
 * Binds a constant, by identifier, to a value inside one configuration; the value is either shared
 * or private. The value object turns itself into a string through the secret manager using a key
 * built from the configuration's name and the constant's full name. Check validates that string
 * against the constant's data type, and CollectUsages reports the constant reference so it is
 * counted as a usage.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
	[Storage.ModelClass("Settings", "ConstantValue", SdkName = "Settings$ConstantValue")]
	public sealed class ConstantValue : DocumentObject<IConfiguration>, IHasUsages
	{
		[UINameProperty]
		public string UIName => ConstantId?.FullName ?? "(not set)";

		/// <summary>
		/// When Resolve finds no constant, the data type falls back to Unknown.
		/// </summary>
		public DataType DataType => ConstantId.Resolve(this)?.DataType ?? DataType.Unknown;

		private readonly UndoAware<ConstantIdentifier> _constantId;
		[Storage.ModelProperty(RetentionType = RetentionType.All, SdkName = "constant")]
		public ConstantIdentifier ConstantId { get => _constantId.Value; set { if(value == null) throw new ArgumentNullException(nameof(value)); _constantId.Value = value; } }

		/// <summary>
		/// Persisted under the stored name "Value", while the public Value property is stored as
		/// "SharedOrPrivateValue".
		/// </summary>
		[Storage.ModelProperty("Value", RetentionType = RetentionType.Neither, SdkName = "value")]
		internal string OldValue { get; set; }

		private readonly UndoAware<SharedOrPrivateValue> _sharedOrPrivateValue;
		
		[Storage.ModelProperty("SharedOrPrivateValue", RetentionType = RetentionType.All, SdkName = "sharedOrPrivateValue")]
		public SharedOrPrivateValue Value { get => _sharedOrPrivateValue.Value; set{
				if(value == null) throw new ArgumentNullException(nameof(value));
				_sharedOrPrivateValue.Value = value;
				value.Container = this;
			} }

		[NotNull]
		public SecretManagerKey SecretManagerKey => CreateSecretManagerKey(Container?.Name, ConstantId?.FullName);
		
		[NotNull]
		internal static SecretManagerKey CreateSecretManagerKey(string configurationName, string constantFullName)
		{
			return new SecretManagerKey($"StudioPro.Settings.{configurationName}.ConstantValue", constantFullName);
		}

		public string GetStringValue(ISecretManager secretManager) => Value.GetValue(secretManager, SecretManagerKey);

		/// <summary>
		/// Skips the check when the value resolves to null, such as a private value with no secret;
		/// Configuration.Check reports those instead.
		/// </summary>
		public void Check(IProblems problems, ISecretManager secretManager)
		{
			string stringValue = Value.GetValue(secretManager, SecretManagerKey);
			if (stringValue != null)
			{
				Constant.CheckValue(this, problems, DataType, stringValue, Value.GetDisplayValue(secretManager, SecretManagerKey));
			}
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			addUsage(this, ConstantId, "Constant", null, null, true, false);
		}

		public ConstantValue(IConfiguration container, [NotNull] ConstantIdentifier constantId) : base(container)
		{
			if (constantId == null) throw new ArgumentNullException(nameof(constantId));
			this._constantId = new UndoAware<ConstantIdentifier>(this, constantId);
			// A new constant value starts as a shared value with an empty string.
			this._sharedOrPrivateValue = new UndoAware<SharedOrPrivateValue>(this, new SharedValue(this, ""));
		}

		/// <summary>
		/// Starts with a fixed identifier parsed from a string; UsedImplicitly marks it as reached
		/// without a direct call in source.
		/// </summary>
		[UsedImplicitly]
		private ConstantValue(IConfiguration container) : this(container, ConstantIdentifier.FromString("Dummy.Constant"))
		{ }

		public override string GetHelpPageName()
		{
			return "configuration";
		}
	}
}
