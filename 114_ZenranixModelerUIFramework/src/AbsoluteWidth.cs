namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// A fixed width in pixels.
    /// </summary>
    internal sealed class AbsoluteWidth : DynamicWidth
    {
        private readonly int width;

        public AbsoluteWidth(int width)
        {
            this.width = width;
        }

        public override int GetWidth(IUIFrameworkControlInner propertiesControl) => width;

        public override bool Equals(object obj) => obj is AbsoluteWidth other && other.width == width;

        public override int GetHashCode() => width;
    }

    /// <summary>
    /// The control margin of the properties control the element is shown in (the width of the
    /// label column).
    /// </summary>
    internal sealed class ControlMarginWidth : DynamicWidth
    {
        public override int GetWidth(IUIFrameworkControlInner propertiesControl) => propertiesControl.ControlMargin;

        public override bool Equals(object obj) => obj is ControlMarginWidth;

        public override int GetHashCode() => typeof(ControlMarginWidth).GetHashCode();
    }
}
