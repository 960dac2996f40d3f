/*
 * Turns an Icon value into a drawable image.
 */
using System.Drawing;

namespace Zenranix.Modeler.WebUI.Forms.Icons
{
	public interface IIconVisualizer
	{
		Image GetImage(Icon icon);
	}
}
