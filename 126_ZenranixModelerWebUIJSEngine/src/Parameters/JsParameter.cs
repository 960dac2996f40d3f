/*
 * Base for arguments that turn themselves into values for a given engine.
 */
using Jint;
using Jint.Native;

namespace Zenranix.Modeler.WebUI.JSEngine.Parameters
{
    public abstract class JsParameter
    {
        protected JsParameter() { }
        public abstract JsValue Convert(Engine engine);
    }
}
