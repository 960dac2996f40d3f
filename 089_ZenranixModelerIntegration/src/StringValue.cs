/*
 * A test value holding a plain string, stored undo-aware and returned unchanged by GetValue.
 * ValueTemplate.ResolvedValue substitutes that string for a parameter's placeholder.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	[SelectableElement]
	[ModelClass("Rest", "StringValue", SdkName = "Rest$StringValue")]
	public sealed class StringValue : Value
	{
		public override string GetValue()
		{
			// Returns the stored string as-is, which is null if the value was constructed with
			// null.
			return this.Value;
		}

		public const string DEFAULT_VALUE = "";

		readonly UndoAware<string> _value;

		public StringValue(IDocumentObject container, string value) : base(container)
		{
			_value = new UndoAware<string>(this, value);
		}

		[UsedImplicitly]
		private StringValue(IDocumentObject container) : this(container, "")
		{
		}

		[ModelProperty("Value", RetentionType.Internal, SdkName = "value")]
		public string Value
		{
			get
			{
				return _value.Value;
			}
			set
			{
				_value.Value = (value);
			}
		}

		public override string GetHelpPageName()
		{
			return "consumed-rest-service";
		}
	}
}
