using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Extension.Loader.ModelProxies;
using Zenranix.Modeler.Extension.Model;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Extension.Loader
{
    internal static class ExtensionUtils
    {
        /// <summary>
        /// Returns the simple assembly name, without version or culture, which is used in error
        /// dialogs and proxy names.
        /// </summary>
        public static string GetExtensionName(this object @extension)
        {
            var assembly = @extension.GetType().Assembly;
            var assemblyName = assembly.GetName();
            return assemblyName.Name;
        }

        /// <summary>
        /// Casts an instance of <see cref="IModel"/> into an instance of <see cref="ModelProxy"/>.
        /// </summary>
        public static ModelProxy CastToProxy(this IModel model, [InvokerParameterName] string argumentName)
        {
            // A null model fails as an argument error under the caller's parameter name; a
            // non-null model of another type fails with NotSupportedException.
            Validate.ArgumentNotNull(model, argumentName);
            var modelProxy = model as ModelProxy;
            if (modelProxy == null)
            {
                throw new NotSupportedException("model is not of a supported type.");
            }

            return modelProxy;
        }

        /// <summary>
        /// Executes an action on the extensions, without bubbling exceptions to be handled by the caller.
        /// </summary>
        public static void ForEachExtension<TExt>(this IEnumerable<TExt> extensions, Action<TExt> action)
        {
            // The index is dropped; the indexed overload below does the error handling.
            extensions.ForEachExtension((ext, _) => action(ext));
        }

        /// <summary>
        /// Executes an action on the extensions, without bubbling exceptions to be handled by the caller.
        /// </summary>
        public static void ForEachExtension<TExt>(this IEnumerable<TExt> extensions, Action<TExt, int> action)
        {
            // Each call is wrapped on its own, so a failure in one extension does not skip the
            // ones after it.
            extensions.ForEach((ext, index) => CatchErrors(() => action(ext, index), ext));
        }

        /// <summary>
        /// Catch errors to wrap the exception with extension name for better UX and to avoid bubbling it to upstream.
        /// </summary>
        public static void CatchErrors(this Action action, object @extension)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                // Headless runs rethrow with the original stack, so callers in that mode do see
                // extension exceptions.
                if (ModelerCore.Instance.IsHeadless == false)
                {
                    Dialogs.ErrorTopLevel($"Extension {GetExtensionName(@extension)} failed with an exception", e.ToString());
                }
                else
                {
                    throw;
                }
            }
        }
    }
}
