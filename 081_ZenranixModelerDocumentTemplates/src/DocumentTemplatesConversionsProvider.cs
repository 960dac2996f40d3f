/*
 * Supplies the one-time conversions for document templates, yielding a new FontConversion on each
 * enumeration, and reports a fixed weight of 1.
 */
using System.Collections.Generic;
using Zenranix.Modeler.DocumentTemplates.Conversions;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;


namespace Zenranix.Modeler.DocumentTemplates
{
	[Service]
	internal class DocumentTemplatesConversionsProvider : IOneTimeConversionProvider
	{
		public IEnumerable<IOneTimeConversion> Conversions
		{
			get
			{
				yield return new FontConversion();
			}
		}

		public int Weight
		{
			get { return 1; }
		}
	}
}
