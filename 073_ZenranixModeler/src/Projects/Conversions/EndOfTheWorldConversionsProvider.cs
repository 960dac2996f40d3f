using System.Collections.Generic;
using Zenranix.Modeler.Settings.Conversions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Conversions
{
	/// <summary>
	/// AKA the conversion provider of last resort.
	/// </summary>
	
	[Service]
	internal class EndOfTheWorldConversionsProvider : IOneTimeConversionProvider
	{
		/// <summary>
		/// The high weight puts this provider after the others, so its conversions run at the end
		/// of the sequence.
		/// </summary>
		public int Weight { get { return 1000; } }

		// Add one-time-conversions that need to run at the end of the conversion sequence.
		public IEnumerable<IOneTimeConversion> Conversions { get { return new[] { new RemoveDuplicateTranslationsConversion() }; } }
	}
}
