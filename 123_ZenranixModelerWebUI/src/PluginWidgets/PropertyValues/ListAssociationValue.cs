/*
 * Writes an association value as one property whose kind depends on the isMetaData flag set at
 * construction, adding filterability and a data source id to the shared association parameters.
 */
#region Using

using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;

#endregion

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues
{
    [Zenranix.Modeler.Storage.ModelClass("PluginWidgets", "ListAssociationValue")]
    public class ListAssociationValue : BaseAssociationValue
    {
        private readonly string dataSourceId;
        private readonly bool isMetaData;

        public ListAssociationValue(IDocumentObject container, EntityPath associationPath, string dataSourceId, string selectableObjectsId, bool isMetaData)
            : base(container, associationPath, selectableObjectsId)
        {
            this.dataSourceId = dataSourceId;
            this.isMetaData = isMetaData;
        }

        public override void Write(IJsWriter writer, IExportContext context)
        {
            // The flag only switches the property name; the parameters written inside are the same
            // for both kinds.
            writer.WriteProperty(isMetaData ? "AssociationMetaDataProperty" : "ListAssociationProperty", paramWriter =>
            {
                WriteAssociationParameters(paramWriter);
                // The endpoint entity is resolved on every write, so this reflects its current
                // capability to filter by identifier.
                paramWriter.Property("filterable").WriteValue(associationPath.EndPointId.Resolve(this).Capabilities.IsFilterableByIdentifier);
                paramWriter.Property("dataSourceId").WriteValue(dataSourceId);
            });
        }
    }
}
