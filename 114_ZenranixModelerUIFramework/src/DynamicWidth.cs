/*
 * Width that a subclass computes from the properties control showing the element.
 */
namespace Zenranix.Modeler.UIFramework
{
    internal abstract class DynamicWidth
    {
        public abstract int GetWidth(IUIFrameworkControlInner propertiesControl);
    }
}
