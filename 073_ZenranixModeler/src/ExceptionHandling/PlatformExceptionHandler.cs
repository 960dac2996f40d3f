/*
 * An Eto widget whose Init call is forwarded to the platform-specific handler registered for its
 * nested IHandler interface.
 */
using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.ExceptionHandling
{
    [Handler(typeof(IHandler))]
    public class PlatformExceptionHandler : Widget
    {
        public interface IHandler : Widget.IHandler
        {
            void Init();
        }

        private new IHandler Handler => (IHandler) base.Handler;

        public void Init()
        {
            Handler.Init();
        }
    }
}
