/*
 * Holds an XML schema facet's value parsed as an int; int.Parse throws on non-integer text.
 */
using System.Xml.Schema;

namespace Zenranix.Modeler.Integration
{
	public class FractionDigitsSchemaFacet : ISchemaFacet
	{
		public FractionDigitsSchemaFacet(XmlSchemaFacet facet)
		{
			this.Value = int.Parse(facet.Value);
		}

		public int Value { get; private set; }
	}
}
