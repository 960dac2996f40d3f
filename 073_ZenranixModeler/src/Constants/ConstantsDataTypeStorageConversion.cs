using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Constants
{
	class ConstantsDataTypeStorageConversion : OneTimeConversionBase
	{
		public override string Name { get { return "ConstantsDataTypeStorageConversion"; } }

		public override void Convert(IProject project)
		{
			foreach (var constant in project.GetAllStorageObjects<Constant>())
			{
				#pragma warning disable 618
				// OldDataType is copied into DataType before IDs are fixed, so this conversion
				// finishes moving constants to the new storage property.
				constant.DataType = constant.OldDataType; //Need to set it, to make sure the StorageProperty will always return it.
				FixIDs(constant);
				#pragma warning restore
			}
		}
	}
}
