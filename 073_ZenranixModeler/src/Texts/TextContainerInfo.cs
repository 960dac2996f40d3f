/*
 * Holds a storage unit together with the display name and image used to list it; the values are
 * set once, in the constructor.
 */
using System.Drawing;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Texts
{
	public class TextContainerInfo
	{
		public TextContainerInfo(IStorageUnit unit, string name, Image image)
		{
			Unit = unit;
			Name = name;
			Image = image;
		}

		public IStorageUnit Unit { get; private set; }
		public string Name { get; private set; }
		public Image Image { get; private set; }
	}
}
