/*
 * Holds an XML schema facet's value as an int; int.Parse throws on non-integer text.
 */
using System.Xml.Schema;

namespace Zenranix.Modeler.Integration
{
	public class MaxLengthSchemaFacet : ISchemaFacet
	{
		public MaxLengthSchemaFacet(XmlSchemaFacet facet)
		{
			this.Value = int.Parse(facet.Value);
		}

		public int Value { get; private set; }
	}
}
