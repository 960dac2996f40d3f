/*
 * Wraps an Eto image in an Icon at one of five fixed IconSize presets, with one extension method
 * per preset, so callers choose a size by name.
 */
using Eto.Drawing;

using EtoImage = Eto.Drawing.Image;

namespace Zenranix.Modeler.Theming;

public static class EtoIconResizer
{
  public static Icon HalfSize(this EtoImage image) => new Icon(image, IconSize.Half);

  public static Icon DefaultSize(this EtoImage image) => new Icon(image, IconSize.Normal);

  public static Icon OneAndAHalfSize(this EtoImage image) => new Icon(image, IconSize.OneAndAHalf);

  public static Icon DoubleSize(this EtoImage image) => new Icon(image, IconSize.Double);

  public static Icon QuadrupleSize(this EtoImage image) => new Icon(image, IconSize.Quadruple);
}
