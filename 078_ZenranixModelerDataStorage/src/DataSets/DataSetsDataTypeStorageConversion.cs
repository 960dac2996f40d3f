/*
 * A one-time conversion that copies OldType into Type for every data set parameter and then every
 * column in the project, passing each object to FixIDs.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.DataStorage.DataSets
{
	internal class DataSetsDataTypeStorageConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get
			{
				return "DataSetsDataTypeStorageConversion";
			}
		}

		public override void Convert(IProject project)
		{
			foreach (DataSetParameter currentDataSetParameter in project.GetAllStorageObjects<DataSetParameter>())
			{
				// Any current Type is overwritten by OldType before FixIDs runs on the object.
				currentDataSetParameter.Type = currentDataSetParameter.OldType;
				this.FixIDs(currentDataSetParameter);
			}
			foreach (DataSetColumn currentDataSetColumn in project.GetAllStorageObjects<DataSetColumn>())
			{
				currentDataSetColumn.Type = currentDataSetColumn.OldType;
				this.FixIDs(currentDataSetColumn);
			}
		}
	}
}
