/*
 * Service that offers the target-namespace conversion to the one-time conversion system, with
 * weight 1, building a new list on each read.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	[Service]
	internal class XmlSchemaConversionProvider : IOneTimeConversionProvider
	{
		public IEnumerable<IOneTimeConversion> Conversions => new List<IOneTimeConversion>
		{
			new ConvertXmlSchemaTargetNamespaces()
		};

		public int Weight => 1;
	}
}
