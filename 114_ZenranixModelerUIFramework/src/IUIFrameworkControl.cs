using Zenranix.Common;

namespace Zenranix.Modeler.UIFramework
{
    public interface IUIFrameworkControl
    {
        /// <summary>
        /// A control has a dynamic width when it's width should adapt to a change in the available area
        /// </summary>
        bool HasDynamicWidth { get; }

        /// <summary>
        /// A control has a dynamic height when it's height should adapt to a change in the available area.
        /// </summary>
        bool HasDynamicHeight { get; }

        /// <summary>
        /// Rebuilds the child controls from the spec, for example after the data changes.
        /// </summary>
        void RebuildContents();

        /// <summary>
        /// When <see cref="obj"/> is null this means the first element should be focused.
        /// </summary>
        /// <param name="obj"></param>
        void FocusElement([CanBeNull] object obj);
    }
}
