/*
 * Badges that paint themselves, and views that list their badges for painting.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Zenranix.Modeler.FormEditorControls.Columns
{
    public interface IBadgeView
    {
        void Paint(Graphics graphics);
    }

    public interface IViewWithBadges : IView
    {
        IEnumerable<IBadgeView> GetBadges();
    }
}
