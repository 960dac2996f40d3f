/*
 * Get-only holder that pairs a storage unit and display name with an image. FromTextContainer
 * copies the unit and name from a TextContainer and attaches the given image.
 */
using Eto.Drawing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;

namespace Zenranix.Modeler.Core.View.Texts
{
	public class DisplayTextContainer
	{
		public DisplayTextContainer(IStorageUnit unit, string name, Image image)
		{
			Unit = unit;
			Name = name;
			Image = image;
		}

		public IStorageUnit Unit { get; }
		public string Name { get; }
		public Image Image { get; }

		public static DisplayTextContainer FromTextContainer(TextContainer container, Image image)
		{
			return new DisplayTextContainer(container.Unit, container.Name, image);
		}
	}
}
