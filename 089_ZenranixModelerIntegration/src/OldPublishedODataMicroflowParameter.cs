/*
 * Holds the stored record of one parameter of an old published OData microflow. It keeps the
 * exposed name, the parameter identifier, the data type in DataTypeStorage form, a CanBeEmpty
 * flag, a summary and a description. It is owned by OldPublishedODataMicroflow through its
 * Parameters list.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Rest", "PublishedODataMicroflowParameter", IndependentProperties = true)]
	public sealed class OldPublishedODataMicroflowParameter : DocumentObject<OldPublishedODataMicroflow>
	{
		public OldPublishedODataMicroflowParameter(OldPublishedODataMicroflow container) : base(container) { }

		[ModelProperty("ExposedName", RetentionType.Model)]
		public string OldExposedName { get; set; }

		[ModelProperty("MicroflowParameter", RetentionType.Model)]
		public MicroflowParameterIdentifier OldMicroflowParameterId { get; set; }

		[ModelProperty("DataType", RetentionType.Model)]
		public DataTypeStorage OldDataTypeStorage { get; set; }

		/// <summary>
		/// This flag is stored as a plain bool that defaults to false until it is set.
		/// </summary>
		[ModelProperty("CanBeEmpty", RetentionType.Model)]
		public bool OldCanBeEmpty { get; set; }

		[ModelProperty("Summary", RetentionType.Model)]
		public string OldSummary { get; set; }

		[ModelProperty("Description", RetentionType.Model)]
		public string OldDescription { get; set; }
	}
}
