/*
 * Obsolete contract exposing one System.Drawing image; the attribute names ITypeIconProvider
 * instead.
 */
using System.Drawing;

namespace Zenranix.Modeler.Utility
{
	[System.Obsolete("Please use the ITypeIconProvider interface instead")]
	public interface IDynamicImageProvider
	{
		System.Drawing.Image Image { get; }
	}
}
