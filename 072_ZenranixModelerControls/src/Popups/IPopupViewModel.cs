using System;
using System.ComponentModel;
using Eto.Drawing;
using Zenranix.Modeler.Controls.ViewModels;

namespace Zenranix.Modeler.Controls.Popups
{
    /// <summary>
    /// Data for a popup; PropertyChanged lets the view follow Visible and Width.
    /// </summary>
    public interface IPopupViewModel : INotifyPropertyChanged
    {
        event Action Closed;
        event Action Shown;

        bool Visible { get; }
        int Width { get; }
        /// <summary>
        /// Set by the popup manager before the location is worked out.
        /// </summary>
        Rectangle ToggleControlBoundingBox { get; set; }

        /// <summary>
        /// This method allows you to customize the popup's position. Please keep in mind that <paramref name="popupContentBoundingBox"/>
        /// parameter is relative to the toggle control. E.g., if your popup has a height of 200 and a toggle control X <see cref="Rectangle.Y"/>
        /// is equal to 300px, then the <paramref name="popupContentBoundingBox"/>.<see cref="Rectangle.Y"/> coordinate is going to be -200.
        /// E.g., the popup would be placed 200px above the "real" (top level) 300px coordinate.
        /// </summary>
        Point GetLocation(Rectangle popupContentBoundingBox);
    }
}
