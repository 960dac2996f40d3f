/*
 * Image formats with fixed numeric values, from Png at zero to Unknown at five.
 */
namespace Zenranix.Modeler.Images
{
	public enum MxImageFormat
	{
		Png = 0,
		Jpg = 1,
		Bmp = 2,
		Gif = 3,
		Svg = 4,
		Unknown = 5
	}
}
