/*
 * Wraps a JavaScript visibility function with a one-entry cache: ComputeProperties converts the
 * widget to a parameter, returns the stored result if it equals the previous call's parameter, and
 * otherwise runs the function and stores both.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.JSEngine.Parameters;
using Zenranix.Modeler.WebUI.JSEngine.PreviewValues;
using Zenranix.Modeler.WebUI.JSEngine.Values;
using Zenranix.Modeler.WebUI.WidgetPackages;
using System;

namespace Zenranix.Modeler.WebUI.JSEngine.Manager
{
    public class CachingVisibilityFunction
    {
        private readonly Func<JsParameter[], Jint.Native.JsValue> visibilityFunction;

        /// <summary>
        /// Null until the first call, so that call always runs the function.
        /// </summary>
        private JsParameter previousValues;
        private Result<CustomWidgetPropertiesView> previousResult;

        public CachingVisibilityFunction(
            Func<JsParameter[], Jint.Native.JsValue> visibilityFunction)
        {
            this.visibilityFunction = visibilityFunction;
        }

        public Result<CustomWidgetPropertiesView> ComputeProperties(
            WidgetObject widgetObject,
            CustomWidgetPropertiesView properties)
        {
            var widgetJsParameter = widgetObject.ToJsParameter();

            // Only the widget parameter is compared; properties matter only when the function
            // runs.
            if (previousValues != null && previousValues.Equals(widgetJsParameter))
            {
                return previousResult;
            }

            var result = visibilityFunction(new[] { widgetJsParameter, properties.ToJsParameter() })
                .ToObject().ToPropertyGroupViews();

            // Replaces the single entry, so alternating between two widgets recomputes each time.
            previousValues = widgetJsParameter;
            previousResult = result;

            return result;
        }
    }
}
