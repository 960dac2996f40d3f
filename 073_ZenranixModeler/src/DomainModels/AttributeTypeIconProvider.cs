/*
 * Chooses an attribute's icon in both the Eto and the legacy image sets. The normal icon goes to
 * attributes found in their own container's Attributes list, and the inherited icon to all others.
 */
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
	[Service]
	internal class AttributeTypeIconProvider : ObjectIconProvider<Attr>
	{
		public override Eto.Drawing.Image GetIcon(Attr attribute)
		{
			bool isNewAttribute = attribute.Container.Attributes.Contains(attribute);
			return isNewAttribute ? EtoIcons.Attribute : EtoIcons.AttributeInherited;
		}

		public override Image GetLegacyIcon(Attr attribute)
		{
			bool isNewAttribute = attribute.Container.Attributes.Contains(attribute);
			return isNewAttribute ? Icons.Attribute : Icons.AttributeInherited;
		}
	}
}
