/*
 * Abstract base of the stored data type nodes. Each subclass turns itself into a DataType value
 * through the pure ToDataType, and they share the "data-types" help page.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataTypes
{
	[ModelClass(Module.DataTypes, nameof(DataType), SdkName = "DataTypes$DataType")]
	public abstract class DataTypeStorage : DocumentObject<IDocumentObject>
	{
		[Pure]
		public abstract DataType ToDataType();

		protected DataTypeStorage(IDocumentObject container) : base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "data-types";
		}
	}
}
