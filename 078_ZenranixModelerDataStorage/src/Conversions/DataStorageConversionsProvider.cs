/*
 * Lists the data storage one-time conversions for the project conversion machinery, with a fixed
 * weight.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataStorage.Conversions
{
	[ServiceAttribute]
	internal class DataStorageConversionsProvider : IOneTimeConversionProvider
	{
		public IEnumerable<IOneTimeConversion> Conversions
		{
			get
			{
				// Created fresh on each enumeration and yielded before the legacy code generation
				// conversion.
				yield return new DataSets.DataSetsDataTypeStorageConversion();
				yield return new LegacyCodeGenerationModeDataSetConversion();
			}
		}

		public int Weight
		{
			get
			{
				return 2;
			}
		}
	}
}
