/*
 * Holds what is shown for one association from an external schema. It stores the schema
 * association with its derived name, multiplicity caption and summary, the other entity on both
 * the local and schema sides, and flags for whether the entity will be added and whether the entry
 * is enabled. Only OtherEntity can be changed after construction.
 */
namespace Zenranix.Modeler.DomainModels
{
	using Zenranix.Common;
	using Zenranix.Modeler.Utility;
	using Schema = Zenranix.Modeler.Integration.DataContract.Schema;
	
	public class RemoteAssociationInfo
	{
		public RemoteAssociationInfo(Schema.IAssociation schemaAssociation, IEntity otherEntity, Schema.IEntity otherSchemaEntity, bool willAddEntity, string otherEntityText, bool isEnabled, string message)
		{
			SchemaAssociation = schemaAssociation;
			// schemaAssociation is dereferenced at once, so it must not be null.
			Name = schemaAssociation.Name;
			// The multiplicity shown is the enum caption of the multiplicity type worked out from
			// the schema association.
			Multiplicity = EnumUtil.GetCaption(SchemaHelpers.GetMultiplicityType(schemaAssociation));
			OtherEntity = otherEntity;
			OtherSchemaEntity = otherSchemaEntity;
			OtherEntityText = otherEntityText;
			WillAddEntity = willAddEntity;
			IsEnabled = isEnabled;
			Message = message;
			// When the schema association has no documentation, the summary is an empty string and
			// not null.
			Summary = (schemaAssociation.Documentation != null) ? schemaAssociation.Documentation.Summary : string.Empty;
		}

		public Schema.IAssociation SchemaAssociation { get; }
		public string Name { get; }
		public string Multiplicity { get; }
		public string OtherEntityText { get; }
		public IEntity OtherEntity { get; set; }
		public Schema.IEntity OtherSchemaEntity { get; }
		public bool WillAddEntity { get; }
		public bool IsEnabled { get; }
		public string Message { get; }
		public string Summary { get; }
	}
}
