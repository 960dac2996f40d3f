/*
 * Concrete SQL data type that adds nothing to SqlDataType; it exists so the model class can be
 * stored under the SimpleSqlDataType name.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;

namespace Zenranix.Modeler.DatabaseConnector;
#pragma warning disable 1591

[ModelClass("DatabaseConnector", "SimpleSqlDataType", SdkName= "DatabaseConnector$SimpleSqlDataType")]
public sealed class SimpleSqlDataType : SqlDataType {

	public SimpleSqlDataType(IDocumentObject container) : base(container) {
	}
}
#pragma warning restore 1591
