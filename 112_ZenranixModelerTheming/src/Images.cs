/*
 * Loads three bitmaps from embedded resources when the class is first used and exposes them as
 * shared read-only static fields.
 */
using Eto;
using Eto.Drawing;
using EtoColor = Eto.Drawing.Color;

#pragma warning disable 1591
namespace Zenranix.Modeler.Theming
{
  public static class Images
  {
    /// <summary>
    /// Every caller gets this same instance, so disposing it affects all users.
    /// </summary>
    public static readonly Bitmap DefaultAppImage = Bitmap.FromResource("Zenranix.Modeler.Theming.Images.DefaultAppImage.png");
    public static readonly Bitmap NoResults = Bitmap.FromResource("Zenranix.Modeler.Theming.Images.NoResults.png");
    public static readonly Bitmap Arrow = Bitmap.FromResource("Zenranix.Modeler.Theming.Images.Arrow.png");
  }
}
#pragma warning restore 1591
