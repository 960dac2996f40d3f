/*
 * Turns the value returned by a custom widget's preview script into preview properties, and
 * reports a failure when that value is not a dictionary.
 */
using System.Collections.Generic;
using Jint;
using Jint.Native;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.JSEngine;
using Zenranix.Modeler.WebUI.WidgetPackages;

namespace Zenranix.Modeler.WebUI.JSEngine.Manager
{
    internal static class CustomWidgetPreviewHelpers
    {
        internal static Result<CustomWidgetPreviewProperties> ToPreviewProperties(JsValue jsResult)
        {
            // The check fails for null, for non-objects and for objects whose .NET form is not a
            // string-keyed dictionary.
            if (jsResult == null || !jsResult.IsObject() || !(jsResult.AsObject().ToObject() is IDictionary<string, object> valueDict))
            {
                return Result.Failure<CustomWidgetPreviewProperties>("The custom widget preview configuration should return a dictionary.");
            }
            return CustomWidgetPreviewProperties.CreateFromDict(valueDict);
        }
    }
}
