/*
 * Holds display data for one association in an integration schema. The constructor copies the
 * name, a multiplicity caption from SchemaHelpers and the documentation summary from the schema
 * association, and takes the other entity, the UI flags and the message as given. Only OtherEntity
 * can be changed after construction.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Schema = Zenranix.Modeler.Integration.DataContract.Schema;

namespace Zenranix.Modeler.DomainModels
{
	using Ms = SchemaHelpers;

	public class RemoteAssociationInfo
	{
		public RemoteAssociationInfo(Schema.IAssociation schemaAssociation, IEntity otherEntity, Schema.IEntity otherSchemaEntity, bool willAddEntity, string otherEntityText, bool isEnabled, string message)
		{
			this.SchemaAssociation = schemaAssociation;
			this.Name = schemaAssociation.Name;
			this.Multiplicity = Ms.GetMultiplicityType(schemaAssociation).GetCaption();
			this.OtherEntity = otherEntity;
			this.OtherSchemaEntity = otherSchemaEntity;
			this.OtherEntityText = otherEntityText;
			this.WillAddEntity = willAddEntity;
			this.IsEnabled = isEnabled;
			this.Message = message;
			// Summary is an empty string when the schema association has no documentation.
			this.Summary = schemaAssociation.Documentation != null ? schemaAssociation.Documentation.Summary : string.Empty;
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
