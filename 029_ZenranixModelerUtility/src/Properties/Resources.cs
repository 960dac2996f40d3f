using System.Drawing;

namespace Zenranix.Modeler.Utility.Properties
{
    /// <summary>
    /// The images of this part's resources that its code looks up (the error and warning icons of
    /// the form validation, the notification icons, the grid tool-button icons). The image files are not in this source tree:
    /// each is a blank (transparent) placeholder of the usual 16 by 16 icon size.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap Error { get; } = new Bitmap(16, 16);

        internal static Bitmap Warning { get; } = new Bitmap(16, 16);

        internal static Bitmap NotificationFailure { get; } = new Bitmap(16, 16);

        internal static Bitmap NotificationSuccess { get; } = new Bitmap(16, 16);

        internal static Bitmap NotificationInfo { get; } = new Bitmap(16, 16);

        internal static Bitmap New { get; } = new Bitmap(16, 16);

        internal static Bitmap Delete { get; } = new Bitmap(16, 16);

        internal static Bitmap Add { get; } = new Bitmap(16, 16);

        internal static Bitmap Remove { get; } = new Bitmap(16, 16);

        internal static Bitmap Edit { get; } = new Bitmap(16, 16);

        internal static Bitmap MoveUp { get; } = new Bitmap(16, 16);

        internal static Bitmap MoveDown { get; } = new Bitmap(16, 16);
    }
}
