/*
 * An optional element to focus in an editor, plus whether popups should open. default(FocusInfo)
 * has no element, so HasValue is false and OpenPopups is false.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.Common
{
    public struct FocusInfo
    {
        public FocusInfo([CanBeNull] object element, bool openPopups = true)
        {
            Element = element;
            OpenPopups = openPopups;
        }

        /// <summary>
        /// HasValue depends only on Element, so an instance with a null element and OpenPopups true
        /// still reports no focus target.
        /// </summary>
        public bool HasValue => Element != null;

        [CanBeNull]
        public object Element { get; }
        public bool OpenPopups { get; }
    }
}
