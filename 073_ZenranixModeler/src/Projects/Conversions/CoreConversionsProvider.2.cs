/*
 * Supplies the core one-time conversions with weight 1. New instances are built on each access,
 * and the conversions keep their listed order.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Conversions;
using Zenranix.Modeler.Microflows.Conversions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Conversions
{
	[Service]
	class CoreConversionsProvider : IOneTimeConversionProvider
	{
		public IEnumerable<IOneTimeConversion> Conversions => new OneTimeConversionBase[] {
			new LoopSourceConversion(),
			new DeduplicateTextTranslationConversion(),
		};
		public int Weight => 1;
	}
}
