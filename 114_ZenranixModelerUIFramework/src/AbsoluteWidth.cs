using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// Fixed-width implementation that ignores the properties control.
    /// </summary>
    internal class AbsoluteWidth : DynamicWidth
    {
        private readonly int width;

        public AbsoluteWidth(int width)
        {
            // Zero is allowed; negative widths are rejected.
            Validate.Argument(width >= 0, "width should be zero or greater");
            this.width = width;
        }

        public override int GetWidth(IUIFrameworkControlInner propertiesControl)
        {
            return width;
        }

        private bool Equals(AbsoluteWidth other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return other.width == width;
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Exact type match, so subclasses are never equal to this class.
            if (obj.GetType() != typeof(AbsoluteWidth))
            {
                return false;
            }

            return Equals((AbsoluteWidth)obj);
        }

        public override int GetHashCode() => width;
    }
}
