/*
 * Exported through MEF as a one-time conversion provider that supplies the empty-constraint
 * conversion with a weight of 1.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.DataStorage.DataSets.Security;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataStorage
{
	[Export(typeof(IOneTimeConversionProvider))]
	public class DataStorageConversionsProvider : IOneTimeConversionProvider
	{
		public IEnumerable<IOneTimeConversion> Conversions
		{
			get
			{
				// Each read of the property builds a new conversion instance.
				return ListUtil.New<IOneTimeConversion>(
					new ConvertEmptyConstraint()
				);
			}
		}

		public int Weight
		{
			get { return 1; }
		}
	}
}
