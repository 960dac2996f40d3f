/*
 * An abstract Reference model class that adds nothing to DocumentObject, so concrete subclasses
 * supply all content.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.ExcelDataImporter.Model
{
	[ModelClass( "ExcelDataImporter", "Reference", SdkName="ExcelDataImporter$Reference" )]
	public abstract class Reference : DocumentObject<IDocumentObject>
	{
		protected Reference( IDocumentObject container )
			: base( container )
		{
		}

	}
}
