/*
 * A named parameter of a consumed REST service, carrying a data type and a test value. Its
 * identifier combines the service's identifier with the current Name. The constructor defaults the
 * data type to string and makes the given test value a child of this parameter, and the DataType
 * and TestValue setters likewise reparent any new value to this parameter after storing it.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System;
using System.ComponentModel;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Rest", "RestParameter", SdkName = "Rest$RestParameter", IndependentProperties = true)]
	public sealed class RestParameter : DocumentObject<ConsumedRestService>, IRestParameter
	{
		public const string DEFAULT_NAME = "";

		readonly UndoAware<string> _name;
		readonly UndoAware<DataTypeStorage> _dataType;
		readonly UndoAware<Value> _testValue;

		[Browsable(false)]
		public RestParameterIdentifier Identifier => new RestParameterIdentifier(base.Container.Identifier, this.Name);

		Identifier IIdentifiable.Identifier => Identifier;

		public RestParameter(ConsumedRestService container, string name, [NotNull] Value testValue) : base(container)
		{
			if (testValue == null)
				throw new ArgumentNullException("testValue");
			_name = new UndoAware<string>(this, name);
			// The data type starts as a StringType created with this parameter as its container.
			_dataType = new UndoAware<DataTypeStorage>(this, new StringType(this));
			_testValue = new UndoAware<Value>(this, testValue);
			// Sets the test value's Container to this parameter through UndoManager.JustDo; the
			// lambda returns this parameter.
			UndoManager.JustDo<IDocumentObject>(this, () => {
				Value tv = TestValue;
				RestParameter c = this;
				tv.Container = c;
				return c;
			});
		}

		[UsedImplicitly]
		private RestParameter(ConsumedRestService container) : this(container, "", new StringValue(null, ""))
		{
		}

		[ModelProperty("Name", RetentionType.Internal, SdkName = "name", IsPublic = true)]
		public string Name
		{
			get
			{
				return _name.Value;
			}
			set
			{
				_name.Value = (value);
			}
		}

		[ModelProperty("DataType", RetentionType.External, SdkName = "dataType")]
        public DataTypeStorage DataType
		{
			get
			{
				return _dataType.Value;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				// Stored before reparenting, so the new data type ends up both held and contained
				// by this parameter.
				_dataType.Value = (value);
				value.Container = this;
			}
		}

		[ModelProperty("TestValue", RetentionType.External, SdkName = "testValue")]
		public Value TestValue
		{
			get
			{
				return _testValue.Value;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				// Stored before reparenting, so the new test value ends up both held and contained
				// by this parameter.
				_testValue.Value = (value);
				value.Container = this;
			}
		}

		public override string GetHelpPageName()
		{
			return "consumed-rest-service";
		}
	}
}
