/*
 * Abstract base that passes the label flag unchanged to EditController.
 */
namespace Zenranix.Modeler.UIFramework
{
    public abstract class NormalEditController<T> : EditController<T>
    {
        protected NormalEditController(bool showLabel) :
            base(showLabel)
        {
        }
    }
}
