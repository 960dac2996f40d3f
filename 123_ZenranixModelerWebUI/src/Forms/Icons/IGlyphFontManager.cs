/*
 * Supplies the Halflings glyph font, sized by pixel height, which is twelve when omitted.
 */
using System.Drawing;

namespace Zenranix.Modeler.WebUI.Forms.Icons
{
	public interface IGlyphFontManager
	{
		Font GetHalflingsFont(int heightInPixels = 12);
	}
}
