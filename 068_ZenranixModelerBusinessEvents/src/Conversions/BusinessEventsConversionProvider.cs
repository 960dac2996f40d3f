/*
 * Supplies the business-events one-time project conversions, three of them, with a fixed weight of
 * 1.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.BusinessEvents.Conversions
{
	[Service]
	internal class BusinessEventsConversionProvider : IOneTimeConversionProvider
	{
		public IEnumerable<IOneTimeConversion> Conversions
		{
			get
			{
				// A new list is built on every read, so callers never share or alter one instance.
				return new List<IOneTimeConversion>
				{
					new ConvertM23BEMultipleProducerAndConsumers(),
					new ConvertBusinessEventsImplementationTrimPrefix(), new ConvertBusinessEventsEnumerationSnapshot()
				};
			}
		}

		public int Weight
		{
			get { return 1; }
		}
	}
}
