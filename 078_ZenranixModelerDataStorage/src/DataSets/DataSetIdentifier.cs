/*
 * Declares the identifier type for data sets, built from a module identifier and a data set name
 * and labelled "Data set".
 */
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataStorage.DataSets
{
	[UINameAttribute("Data set")]
	public class DataSetIdentifier : NamedDocumentIdentifier<DataSetIdentifier, IDataSet>
	{
		public DataSetIdentifier(ModuleIdentifier moduleIdentifier, string dataSetName) : base(moduleIdentifier, dataSetName)
		{
		}
	}
}
