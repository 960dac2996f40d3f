/*
 * Holds an attribute's stored default value and validates it through the attribute type's
 * CheckValue. Binary attributes are neither filterable nor sortable, and hashed-string attributes
 * are sortable but not filterable.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "StoredValue",
		SdkName = "DomainModels$StoredValue")]
	public sealed class StoredValue : ValueType
	{
		public const string DEFAULT_DEFAULT_VALUE = "";

		private readonly UndoAware<string> _defaultValue;

		public override bool IsFilterable
		{
			get { return !(Container.Type is BinaryAttributeType) && !(Container.Type is HashedStringAttributeType); }
		}

		public override bool IsSortable
		{
			get { return !(Container.Type is BinaryAttributeType); }
		}

		public override void Check(IProblems problems)
		{
			// Example: the empty default passes for Binary but fails for Boolean and AutoNumber,
			// and "yes" fails for Boolean.
			Result typeResult = Container.Type.CheckValue(DefaultValue);

			problems.AddErrorIfFailed(typeResult).AtProperty(this, "Default value");
		}

		/// <summary>
		/// Starts with the empty DEFAULT_DEFAULT_VALUE, which CheckValue rejects for types that
		/// forbid empty values.
		/// </summary>
		[UsedImplicitly]
		private StoredValue(Attr container)
			: this(container, DEFAULT_DEFAULT_VALUE)
		{
		}

		public StoredValue(Attr container, string defaultValue)
			: base(container)
		{
			_defaultValue = new UndoAware<string>(this, defaultValue);
		}

		[ModelProperty("DefaultValue", RetentionType.ModelAndExport, SdkName = "defaultValue")]
		public string DefaultValue
		{
			get { return _defaultValue.Value; }
			set { _defaultValue.Value = value; }
		}

		public override string GetHelpPageName()
		{
			return "attributes";
		}
	}
}
