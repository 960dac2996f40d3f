using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	[SelectableElement]
	[ModelClass("Rest", "StringBody", SdkName = "Rest$StringBody", IndependentProperties = true)]
	public sealed class StringBody : Body
	{
		readonly UndoAware<ValueTemplate> _valueTemplate;

		/// <summary>
		/// A plain auto-property, not undo-aware, mapped to the model property Value with
		/// RetentionType.None.
		/// </summary>
		[ModelProperty("Value", RetentionType.None)]
		public string OldValue { get; set; }

		public StringBody(RestOperationMethod container) : base(container)
		{
			_valueTemplate = new UndoAware<ValueTemplate>(this, new ValueTemplate(this, ValueTemplate.DEFAULT_VALUE));
		}

		[ModelProperty("ValueTemplate", RetentionType.Internal, SdkName = "valueTemplate")]
		public ValueTemplate ValueTemplate
		{
			get
			{
				return _valueTemplate.Value;
			}
			set
			{
				// Null is rejected; a new template is stored and then reparented to this body.
				if (value == null)
					throw new System.ArgumentNullException("value");
				_valueTemplate.Value = (value);
				value.Container = this;
			}
		}

		public override string GetHelpPageName()
		{
			return "consumed-rest-service";
		}
	}
}
